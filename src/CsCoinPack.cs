/*
 * Removes a coin pack once it has scrolled far past the left edge, at a screen x below -2000
 * pixels. Start looks up GlobalData and LandManager by name, so both objects must exist when it
 * runs.
 */
using UnityEngine;

public class CsCoinPack : MonoBehaviour {

	/*---------------------------*
	    * 변수.
	    *---------------------------*/
	//게임 데이터 매니저.
	CsInGamePlayerData csInGamePlayerData;
	CsLand csLand;

	/*---------------------------*
	    * Start().
	    *---------------------------*/
	void Start () {
		//게임 데이터 매니저.
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csLand = GameObject.Find("LandManager").GetComponent<CsLand>();
	}
	
	/*---------------------------*
	    * Update().
	    *---------------------------*/
	void Update () {
	
		Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
		
		//x축 범위를 벗어나면 삭제.
		if(pos.x < -2000)
		{
			Destroy(gameObject);
		}
	}
}
