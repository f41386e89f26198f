using UnityEngine;

public class CsSelectCharButton : MonoBehaviour {

	private SelectCharacter selectCharacter;
	
	// Use this for initialization
	void Start () {
		selectCharacter = GameObject.Find("GarageManager").GetComponent<SelectCharacter>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ButtonClick () {
		// Destroy is deferred, so UpdateSelectRelay still runs before the root disappears.
		Destroy(gameObject.transform.root.gameObject);
		selectCharacter.UpdateSelectRelay();
	}
}
