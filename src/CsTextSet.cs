/*
 * Writes fixed captions into la, choosing the set by this object's name, which Unity gives
 * instantiated copies with a (Clone) suffix. Other names leave the labels unchanged.
 */
using UnityEngine;

public class CsTextSet : MonoBehaviour {
	public UILabel[] la;

	void Start () {

		if (gameObject.name.Equals ("WeekRankPopup(Clone)")) {
			WeekRankPopup();
		}else if(gameObject.name.Equals ("GachaPopup(Clone)")) {
			GachaPopup ();
		}else if(gameObject.name.Equals ("TextPopup(Clone)")) {
			TextPopup ();
		}
	}

	void TextPopup(){
		la [0].text = "确认";
	}

	void WeekRankPopup () {
		
		la[0].text = "本周排名";
		la[1].text = "周排名";
		la[2].text = "好友排名";
		la[3].text = "胜者";
		la[4].text = "排名礼品";
		la[5].text = "确认";
	}
	 
	void GachaPopup () {
	
		la[0].text = "确认";
	}
}
