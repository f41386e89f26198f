/*
 * On a button click, and only while relay selection is allowed, picks a fixed display name for the
 * browsed character index 0 to 3. It marks that index as selectedChar and then opens the "Crayg"
 * popup with "CsSelectRelayButton" and true.
 */
using UnityEngine;

public class CsSelectRelayQuestion : MonoBehaviour {

	CsInGamePlayerData csInGamePlayerData;
	GarageManager garageManager;

	// Use this for initialization
	void Start () {
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        garageManager = GameObject.Find("GarageManager").GetComponent<GarageManager>();
	}
	
	// Update is called once per frame
	void Update () {

	}

	void ButtonClick(){
        //選択できないモデルだったら降りる
        if(garageManager.relaySelectPossible == false){
            return;
        }

		string characterName = string.Empty;
		CsTextPopup textPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();

		// An index outside 0 to 3 leaves the name empty, but it is still copied to selectedChar.
		if( csInGamePlayerData.classPlayer.selectingChar==0 ){
			characterName = "埃利亚斯";
			
		}else if( csInGamePlayerData.classPlayer.selectingChar==1 ){
			characterName = "雷拉";
			
		}else if( csInGamePlayerData.classPlayer.selectingChar==2 ){
			characterName = "万斯";
			
		}else if( csInGamePlayerData.classPlayer.selectingChar==3 ){
			characterName = "诺瓦";
		}

        // selectedChar is set before the popup shows, so it changes whatever the popup's outcome.
        csInGamePlayerData.classPlayer.selectedChar = csInGamePlayerData.classPlayer.selectingChar;
		textPopup.Popup(characterName+"选择为接替机器人吗？", "CsSelectRelayButton", true);
	}
}
