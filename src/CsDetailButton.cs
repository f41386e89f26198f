using UnityEngine;

public class CsDetailButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	void ButtonClick()
	{
		// This button's GameObject name must equal the part code the popup will show.
		transform.root.gameObject.GetComponent<PartsBookManager>().partCode = name;		
		
		// The popup's Start reads partCode, so it has to be set before Instantiate.
		Instantiate(Resources.Load("Prefabs/Lobby/PartsDetailPopup"), 
							new Vector3(0f,-0.5f,-3f), Quaternion.identity);
	}
}
