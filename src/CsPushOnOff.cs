/*
 * Handles the push-notification option, whose final state is reported by the server. Turning push
 * off only opens a confirmation popup aimed at "CsBlockPushOff". Turning it on runs Work, which
 * posts an encrypted REQ_CsPushOnOff to "User/BlockPush". Work then applies the reported state to
 * the "push" entry, CsOptionSetting.option and SettingManager.Pushonoff. Every answered request
 * advances seq and rebuilds sk in CsGlobalData.globalData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using JsonFx;
using SimpleJSON;

//요청 JSON 클래스
public class REQ_CsPushOnOff
{	
	//요청 상태 코드
	public string clientStatus;
	
	//요청 시간
	public string requestDate;
	
	//요청 코드
	public string requestCode;
	
	//서버 유저 아이디
	public long userId;	

	//푸시 알림 수신 거부 상태
	public int 	isBlockPush;
}


public class CsPushOnOff : MonoBehaviour {

	private CsFileReadWrite csFileReadWrite;	
	
	private CsOptionSetting csOptionSetting;
	private SettingManager settingManager;

	private CsBlocknText csBlocknText;
	private CsGlobalData csGlobalData;

	/// <summary>
	/// Cleared while a request is in flight so that repeated clicks are dropped. It is set back to
	/// true once the popup opens or once the server reply has been handled.
	/// </summary>
	private bool m_bAvailableOnRequest = true;

	// Use this for initialization
	void Start () {
		csFileReadWrite = GameObject.Find ("Option").GetComponent<CsFileReadWrite>();
		csOptionSetting = GameObject.Find ("Option").GetComponent<CsOptionSetting>();
		settingManager = GameObject.Find ("SettingManager").GetComponent<SettingManager>();

		csBlocknText = GameObject.Find ("Crayg").GetComponent<CsBlocknText>();
		csGlobalData = GameObject.Find ("GlobalData").GetComponent<CsGlobalData>();
		
		return;
	}
	
	void ButtonClick()
	{	
		if (m_bAvailableOnRequest == false) {
			return;
		}

		m_bAvailableOnRequest = false;

		// bOn is the state being asked for: a stored "On" gives false (turn off), and any other
		// value gives true.
		bool bOn = !csOptionSetting.option.pushonoff.Equals("On");

		if (bOn == false) {
			//Off ?
			CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup>();
			csTextPopup.Popup ("解除机甲酷跑推送通知吗？", "CsBlockPushOff", true);
			m_bAvailableOnRequest = true;
			return;
		}

		StartCoroutine(Work(bOn));
	}

	public IEnumerator Work(bool _bOn)
	{
		//  (Start bolcking Txt animation)
		csBlocknText.BlocknText ("Push on off", false, false);

		GameObject globalData = GameObject.Find ("GlobalData");
			
		ClassGlobalData globalclass = csGlobalData.globalData;
		// The request code is acountKey followed by seq padded to five digits; for example, seq 42
		// gives acountKey + "00042".
		globalclass.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
				
		//JSON으로 만드는 패킷
		REQ_CsPushOnOff req = new REQ_CsPushOnOff ();

		//요청 상태 코드
		req.clientStatus = "BNC0000";
		
		//요청 시간(yyyyMMddHHmmss)
		req.requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss");
		
		//요청 코드
		req.requestCode = csGlobalData.globalData.acountKey 
			+ csGlobalData.globalData.seq.ToString("00000");
		
		//카카오 유저 아이디
		req.userId = csGlobalData.globalData.UserId;	

		//요청한 값에 반대되는 정보를 넘겨주면 푸시 알림 설정 변경.
		req.isBlockPush = _bOn ? 0 : 1;
		
		if(globalData == null) {
			Debug.LogError("GlobalData not Found");
			yield return null;
		}
					
		StringBuilder output = new StringBuilder();
		JsonWriterSettings setting = new JsonWriterSettings();
		JsonWriter write = new JsonWriter(output, setting);
		write.Write (req);
		string message = write.TextWriter.ToString ();
		
		csGlobalData.globalData.uk = DefineString.UK_KEY;
		// The JSON text is encrypted with the fixed UK_KEY and sent as the single form field
		// "data".
		string data = AESHelper.encrypt (message, csGlobalData.globalData.uk);			
			
		WWWForm form = new WWWForm ();
		form.AddField ("data", data);
			
		StringBuilder sb = new StringBuilder();
		
		sb.Remove (0, sb.Length);

		sb.Append(DefineString.URL_SERVER);
		sb.Append("User/BlockPush");

		string http = sb.ToString();
		WWW www = new WWW(http, form);

		yield return www;

		while (!www.isDone) 
		{
			yield return www;
		}

		if (www.isDone)
		{	
			if (www.error == null) 
			{		
				string blockPush = www.data;
				
				// The reply is decrypted with the sk left by the previous exchange. The
				// requestCode read below supplies the first and last six characters of the next
				// sk.
				string dec = AESHelper.decrypt (blockPush, csGlobalData.globalData.sk);

				JSONNode tmp = JSON.Parse (dec);
				string strStatus = tmp ["serverStatus"];
				string serverRequestCode = tmp ["requestCode"];

				// Only "BNS0000" and "BNS0001" are accepted. Any other status is logged and leaves
				// the option unchanged, but seq and sk are still updated below.
				if(strStatus.Equals("BNS0000") == false && 
					strStatus.Equals("BNS0001") == false ) {
					Debug.LogError("Sever req fail !!! Error code === " + strStatus);
				}
				else {
					// The last digit of the status is the new state: "BNS0001" gives 1, so push
					// becomes "On", while "BNS0000" gives "Off".
					strStatus = strStatus.Substring(strStatus.Length - 1, 1);
					bool bOn = int.Parse(strStatus) == 0 ? false : true;

					string strFunction = bOn ? "On" : "Off";
					csFileReadWrite.writeStringToFile (strFunction, "push");
					csOptionSetting.option.pushonoff = strFunction;
					settingManager.Pushonoff.SetActive(bOn);
				}
				
				//request event num seq update
				csGlobalData.globalData.seq	+= 1;
				//temporary variable restore
				csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);				
			}
			else
			{	
				//www.error message
				Debug.LogError ("ERROR: "+www.error);
				
				//Server connection error
				CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup>();
				csTextPopup.Popup ("通信故障。请重启游戏。", "CsGameQuitButton", false);
			}
			// Runs after both a server reply and a connection error, so the block text is always
			// removed and the button re-enabled.
			csBlocknText.BlocknTextDelete();
			m_bAvailableOnRequest = true;
		}
	}
}
