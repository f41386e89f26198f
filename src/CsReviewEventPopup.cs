/*
 * Opens the game's store page, then asks the server for a review reward. Work builds a JSON
 * request, encrypts it with AES under the uk key, posts it as the form field data, decrypts the
 * reply with sk and shows the outcome through CsTextPopup on the Crayg object. A reply that
 * arrives without a transport error also advances the shared request sequence and derives the next
 * sk from the reply.
 */
using UnityEngine;
using System.Collections;

using System.Text;

public class CsReviewEventPopup : MonoBehaviour
{
	void ButtonClick()
	{       
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.Evdevan.RoboSmash");
		StartCoroutine(Work());

	}

	IEnumerator Work()
	{
		CsGlobalData csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();

		if (null == csGlobalData) {
			yield break;
		}

		ClassGlobalData gDat = csGlobalData.globalData;
		// The request code is acountKey followed by seq padded to five digits, so seq 42 gives
		// acountKey plus 00042.
		gDat.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");

		REQ_CsUnReg req = new REQ_CsUnReg {
			clientStatus = ClientStatus.BPC0000.ToString(),
			requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss"),
			requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000"),
			userId = csGlobalData.globalData.UserId
		};

		// request
		StringBuilder output = new StringBuilder ();
		JsonFx.JsonWriterSettings setting = new JsonFx.JsonWriterSettings ();
		JsonFx.JsonWriter write = new JsonFx.JsonWriter (output, setting);
		write.Write (req);
		
		string message = write.TextWriter.ToString ();
		
		csGlobalData.globalData.uk = DefineString.UK_KEY;
		string data = AESHelper.encrypt(message, csGlobalData.globalData.uk);
		
		WWWForm form = new WWWForm();
		form.AddField("data", data);

		// request
		StringBuilder buffer = new StringBuilder ();
		buffer.Append (DefineString.URL_SERVER);
		buffer.Append ("Post/ReviewReward");

		WWW www = new WWW (buffer.ToString (), form);
		yield return www;
		
		if (www.error == null) {
			// get
			string strData = www.data;
			string dec = AESHelper.decrypt (strData, csGlobalData.globalData.sk);

			SimpleJSON.JSONNode data_json = SimpleJSON.JSON.Parse(dec);
			string serverStatus = data_json ["serverStatus"];
			string serverRequestCode = data_json ["requestCode"];
			
			CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup>();
			
			// Both known statuses clear the GameCompleteCount preference. Any other status shows a
			// popup whose OK button gets CsGameQuitButton.
			if (serverStatus.Equals (ServerStatus.BPS0000.ToString ())) {                // 지급 완료
                csTextPopup.Popup("谢谢参与评论活动。\n在邮件箱中确认礼品吧。", "CsPopupCloseButton", false);

                PlayerPrefs.DeleteKey(string.Format ("GameCompleteCount"));
			} else if (serverStatus.Equals (ServerStatus.BPS0001.ToString ())) {         // 지급 대상이 아님
                csTextPopup.Popup ("已经参与过评论活动。\n请参与其他活动。", "CsPopupCloseButton", false);
            
				PlayerPrefs.DeleteKey(string.Format ("GameCompleteCount"));
			} else {
                csTextPopup.Popup ("出现错误。关闭游戏后重新开始。", "CsGameQuitButton", false);
            }

			// seq advances after any reply that arrives without a transport error, whatever its
			// status.
			csGlobalData.globalData.seq++;
			// The new sk is the first six characters of the reply's requestCode, then temp, then
			// its last six. A code shorter than six characters makes Substring throw.
			csGlobalData.globalData.sk = serverRequestCode.Substring (0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring (serverRequestCode.Length - 6, 6);
		} else {
			Debug.Log ("ERROR: " + www.error);
			
			CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup> ();
			
            csTextPopup.Popup ("通信故障。请重启游戏。", "CsGameQuitButton", false);
		}
	}
}
