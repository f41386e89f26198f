/*
 * Opens the parts popup. In the Lobby(PartSetting) scene it first copies the part type from
 * PartSettingManager, then activates the popup and has its PartsBookManager rebuild the list.
 */
using UnityEngine;

public class CsPartsBookButton : MonoBehaviour {
	
	CsInGamePlayerData csInGamePlayerData;
	
	public GameObject partspopup;
	// Use this for initialization
	void Start () {
		
	 	csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		
	}
	
	void ButtonClick () {
		if ( Application.loadedLevelName.Equals("Lobby(PartSetting)"))
		{
			partspopup.GetComponent<PartsBookManager>().partType =
			GameObject.Find("PartSettingManager").GetComponent<PartSettingManager>().type;                     
		}
		partspopup.SetActive(true);
		partspopup.GetComponent<PartsBookManager>().UpdatePartList();
	}
	
}
