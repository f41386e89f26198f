/*
 * Sends the account-withdrawal request after confirmation. ButtonClick starts Work, which builds
 * an encrypted REQ_CsUnReg and posts it to "User/UserOut". On status "YAS0000", Work resets the
 * league entry and the info_* flags, and onUnregisterComplete then clears saved preferences and
 * shows the closing popup. An answered call advances seq and rebuilds sk in
 * CsGlobalData.globalData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using System.Text;

using JsonFx;
using SimpleJSON;

//요청 JSON 클래스
public class REQ_CsUnReg
{	
	//요청 상태 코드
	//Request status code
	public string clientStatus;
	
	//요청 시간
	//Request time
	public string requestDate;
	
	//요청 코드
	//Request code
	public string requestCode;

	//서버 유저 아이디
	//server user id
	public long userId;	
}



public class CsUnRegOK : MonoBehaviour {

	private CsBlocknText csBlocknText;

	// Use this for initialization
	void Start () {
		csBlocknText = GameObject.Find ("Crayg").GetComponent<CsBlocknText>();
		return;
	}

	/// <summary>
	  /// 게임데이터 등록해지를 완료한다.
	  /// Complete the game data registration cancellation.
	  /// </summary>
	void ButtonClick() 
	{	
		StartCoroutine(Work());
	}
	
	/// <summary>
	/// Removes SaveEventPopupTime, CONDITION_APPLY and LOGIN_ID from PlayerPrefs, then shows a
	/// popup with no cancel option whose button leads to CsUnRegCompelte.
	/// </summary>
	void onUnregisterComplete()
	{
		PlayerPrefs.DeleteKey ("SaveEventPopupTime");
		PlayerPrefs.DeleteKey ("CONDITION_APPLY");
		PlayerPrefs.DeleteKey ("LOGIN_ID");
		
		CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup>();
		csTextPopup.Popup ("完成退出游戏。", "CsUnRegCompelte", false);


	}

	IEnumerator Work()
	{		
		CsGlobalData csGlobalData = GameObject.Find ("GlobalData").GetComponent<CsGlobalData>();

		if(csGlobalData == null) {
			yield return null;
		}
			
		// The request code is acountKey plus seq padded to five digits (seq 7 gives "00007"), and
		// it is also stored in requestcode.
		ClassGlobalData globalclass = csGlobalData.globalData;
		// request code
		globalclass.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
				
		//JSON으로 만드는 패킷				
		//The packet to make to JSON
		REQ_CsUnReg req = new REQ_CsUnReg ();

		//요청 상태 코드
		//Request status code
		req.clientStatus = "YAC0000";
		
		//요청 시간(yyyyMMddHHmmss)
		//Request time (yyyyMMddHHmmss)
		req.requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss");
		
		//요청 코드
		//Request code
		req.requestCode = csGlobalData.globalData.acountKey 
			+ csGlobalData.globalData.seq.ToString("00000");
		
		//카카오 유저 아이디
		//Kakao user id
		req.userId = csGlobalData.globalData.UserId;	

		StringBuilder output = new StringBuilder();
		JsonWriterSettings setting = new JsonWriterSettings();
		JsonWriter write = new JsonWriter(output, setting);
		write.Write (req);
		string message = write.TextWriter.ToString ();

		// The JSON text is encrypted with the fixed UK_KEY and posted as the form field "data".
		csGlobalData.globalData.uk = DefineString.UK_KEY;
		string data = AESHelper.encrypt (message, csGlobalData.globalData.uk);			
			
		WWWForm form = new WWWForm ();
		form.AddField ("data", data);
			
		StringBuilder sb = new StringBuilder();
		sb.Append(DefineString.URL_SERVER);
		sb.Append("User/UserOut");
			
		WWW www = new WWW(sb.ToString(), form);
		// Waits until the request completes before error or data is read.
		yield return www;

		if (www.error == null) 
		{
			string strData = www.data;
			// The reply is decrypted with the sk left by the previous exchange.
			string dec = AESHelper.decrypt (strData, csGlobalData.globalData.sk);

			JSONNode tmp = JSON.Parse (dec);
			string serverStatus = tmp ["serverStatus"];
			string serverRequestCode = tmp ["requestCode"];
			
			// Only "YAS0000" counts as success.
			if(serverStatus.Equals("YAS0000"))
			{
				//리그 초기화
				CsFileReadWrite csFileReadWrite = GameObject.Find ("Option").GetComponent<CsFileReadWrite>();
				// The "league" entry is written as "0", and the five info_* progress flags are
				// cleared before the completion popup.
				csFileReadWrite.writeStringToFile("0", "league");
				
				CsInGamePlayerData csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
				//게임진행여부
				csInGamePlayerData.classPlayer.info_main = false;
				csInGamePlayerData.classPlayer.info_shop = false;
				csInGamePlayerData.classPlayer.info_garage = false;
				csInGamePlayerData.classPlayer.info_partsetting = false;
				csInGamePlayerData.classPlayer.info_gamestart = false;


				if(csInGamePlayerData == null) {
					Debug.LogError("csInGamePlayerData is null");
				}
				
				onUnregisterComplete();
			}
			else	
			{	
				//Server connection error
				CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup>();
				// Any other status shows an error popup and destroys this button's root object.
				// Destroy takes effect at the end of the frame, so the seq and sk updates below
				// still run.
				csTextPopup.Popup ("发生错误。请重启游戏。", "CsGameQuitButton", false);
				Destroy(gameObject.transform.root.gameObject);		
			}
			//request event num seq update
			//요청이벤트 번호 수정
			csGlobalData.globalData.seq	+= 1;
			//temporary variable restore
			//임시적 변수 회복
			csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);
		}
		else
		{	
			//www.error message
			//www.error 메세지
			Debug.Log ("ERROR: "+www.error);
			//Server connection error
			//서버 연결 에러
			CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup>();
			// A connection error leaves seq and sk unchanged and shows a popup whose button is
			// "CsGameQuitButton".
			csTextPopup.Popup ("通信故障。请重启游戏。", "CsGameQuitButton", false);
		}
	}
}
