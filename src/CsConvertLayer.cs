/*
 * Puts this object and all its descendants on layer 3DGUI2 when its root object's name starts with
 * "user", otherwise on 3DGUI, at start and again every frame.
 */
using UnityEngine;

public class CsConvertLayer : MonoBehaviour {

	void Start () {
		if(gameObject.transform.root.gameObject.name.Substring(0, 4) == "user")
			SetLayerRecursively(gameObject, LayerMask.NameToLayer("3DGUI2"));
		else
			SetLayerRecursively(gameObject, LayerMask.NameToLayer("3DGUI"));
	}

	void Update () {
		if(gameObject.transform.root.gameObject.name.Substring(0, 4) == "user")
			SetLayerRecursively(gameObject, LayerMask.NameToLayer("3DGUI2"));
		else
			SetLayerRecursively(gameObject, LayerMask.NameToLayer("3DGUI"));
	}

	/// <summary>
	/// Depth-first: sets the object's layer, then recurses into each direct child, so every
	/// descendant gets the same layer; a null object ends that branch.
	/// </summary>
	public void SetLayerRecursively(GameObject obj, int newLayer) {
		if(null == obj) return;
		
		obj.layer = newLayer;

		foreach(Transform child in obj.transform) {
			if(null == child)
				continue;
			
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}
}
