/*
 * On a button click, and only while the garage allows character selection, picks a fixed display
 * name for the browsed character index 0 to 3. It then has the popup on the object named "Crayg"
 * show a question built from that name, passing "CsSelectCharButton" and true.
 */
using UnityEngine;

public class CsSelectCharQuestion : MonoBehaviour {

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
        if(garageManager.charSelectPossible == false){
            return;
        }

		string characterName = string.Empty;
		CsTextPopup textPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();

		// Any other index leaves the name empty.
		if( csInGamePlayerData.classPlayer.selectingChar==0 ){
			characterName = "埃利亚斯";
			
		}else if( csInGamePlayerData.classPlayer.selectingChar==1 ){
			characterName = "雷拉";
			
		}else if( csInGamePlayerData.classPlayer.selectingChar==2 ){
			characterName = "万斯";
			
		}else if( csInGamePlayerData.classPlayer.selectingChar==3 ){
			characterName = "诺瓦";
		}
		textPopup.Popup(characterName+"选择为进入游戏机器人吗？", "CsSelectCharButton", true);
	}
}
