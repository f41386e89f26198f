/*
 * Toggles GarageManager.openStatus on each click and shows openText or closeText to match, so
 * exactly one of the two is active after a click.
 */
using UnityEngine;

public class CsOpenCloseButton : MonoBehaviour {
	private GarageManager garageManager;
	public GameObject openText;
	public GameObject closeText;
	// Use this for initialization
	void Start () {
		garageManager = GameObject.Find ("GarageManager").GetComponent<GarageManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void ButtonClick(){
	 if(garageManager.openStatus)
	 {
		garageManager.openStatus = false;
		openText.SetActive(false);
		closeText.SetActive(true);
	 }
	 else
	 {
		garageManager.openStatus = true;
		openText.SetActive(true);
		closeText.SetActive(false);
	 }
	}
}
