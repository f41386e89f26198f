using UnityEngine;

public class CsIdleAni : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		// The object name must match an animation clip named "<name>_idle" on this object.
		string name = this.transform.gameObject.name;
		
		this.animation[name + "_idle"].wrapMode = WrapMode.Loop;
		this.animation.Play(name + "_idle");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
