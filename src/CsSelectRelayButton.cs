using UnityEngine;

public class CsSelectRelayButton : MonoBehaviour {

	private CsInGamePlayerData csInGamePlayerData;
	private SelectRelay selectRelay;
	
	// Use this for initialization
	void Start () {
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		selectRelay = GameObject.Find("GarageManager").GetComponent<SelectRelay>();
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Destroy is deferred until the end of the frame, so UpdataeRelay still runs while this popup
	/// exists.
	/// </summary>
	void ButtonClick () {
		Destroy(gameObject.transform.root.gameObject);
		selectRelay.UpdataeRelay();
	}
}
