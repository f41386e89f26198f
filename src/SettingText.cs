/*
 * Sets GiftPopup clone captions; other names change nothing.
 */
using UnityEngine;

public class SettingText : MonoBehaviour {
	public UILabel[] la;

	void Start () {

		switch (gameObject.name) {
		case "GiftPopup(Clone)":
			GiftTextSet();
			break;
		default:
			break;
		}
	}

	void GiftTextSet () {
		// i from 1 to 7 fills la[0] through la[6] with day numbers; la needs ten labels.
		for(int i=1; i<=7; i++) {
			la[i-1].text = string.Format("{0}日", i);
		}
		
		la[7].text = "今天的签到礼品";
		la[8].text = "每天签到获取更好的礼品吧！";
		la[9].text = "确认";
	}
}
