/*
 * Finishes a money point purchase after an external payment step. onPayCallback receives a payment
 * id, stores it in globalData.payId and starts Work. Work sends a REQ_PurchaseMoneyPoint carrying
 * that id to the URL and client status chosen by the PaymentBenefit setter. Parser decrypts the
 * reply and, on success, updates money point, grade and purchase count, then shows a popup. When
 * PaymentBenefit is set it destroys m_goDestroyTarget, and it always clears the stored purchase
 * fields in globalData, advances seq and rebuilds sk.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx;
using System.Text;
using SimpleJSON;

public class REQ_PurchaseMoneyPoint
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
	public string itemCode;
	public string purchaseKey;
	public string purchaseId;
}

public class PurchaseMoneyPoint : MonoBehaviour {
	private CsBlocknText			csBlocknText;
	private CsInGamePlayerData		csInGamePlayerData;
	private CsGlobalData			csGlobalData;
	
	private bool					load;

	/// <summary>
	/// clientStatus and m_strReqURL are assigned only in the PaymentBenefit setter. PaymentBenefit
	/// must be set before Work runs, or both are null in the request.
	/// </summary>
	private string					clientStatus;
	private string					m_strReqURL;

	private string					serverStatus;
	private string					serverRequestCode;

	/// <summary>
	/// The caller sets this before the payment; it is copied into the request and the purchase key.
	/// </summary>
	[HideInInspector]
	public string itemCode;

	/// <summary>
	/// Destroyed at the end of Parser, but only when PaymentBenefit is true.
	/// </summary>
	[HideInInspector]
	public GameObject				m_goDestroyTarget;
	
	private bool					m_bPaymentBenefit;
	public bool PaymentBenefit
	{
		get { return m_bPaymentBenefit; }
		// Setting either true or false assigns the same URL and client status; only
		// m_bPaymentBenefit changes with the value.
		set 
		{ 
			m_strReqURL				= "Shop/PurchaseMoneyPoint";
			clientStatus			= "AHC0000";
			m_bPaymentBenefit		= value; 
		}
	}
	
	void Start () 
	{
		csBlocknText		= GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		csInGamePlayerData	= GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csGlobalData		= GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		load				= false;
	}
	
	public bool GetIsLoad( ) {
		return load;
	}
	/// <summary>
	/// "FAIL" shows a quit popup, and "WAIT" only logs. Any other string is taken as the payment
	/// id, stored, and Work is started by name on this component.
	/// </summary>
	private void onPayCallback(string _payId)
	{
		if(_payId.Equals("FAIL") || _payId.Equals("WAIT"))
		{
			if(_payId.Equals("FAIL"))
			{
				CsTextPopup			csTextPopup		= GameObject.Find("Crayg").GetComponent<CsTextPopup>();
				csBlocknText.BlocknTextDelete ();
				csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton");
			}
		}
		else
		{
			UnityEngine.Debug.Log("SUCCESS : " + _payId);
			csGlobalData.globalData.payId	= _payId;
			StartCoroutine("Work");
		}
		UnityEngine.Debug.Log("onPayCallBack : "+_payId);
	}

	public IEnumerator Work() {
		
		csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
		
		REQ_PurchaseMoneyPoint 
			req					= new REQ_PurchaseMoneyPoint();
		req.clientStatus		= clientStatus;
		req.requestDate			= System.DateTime.Now.ToString("yyyyMMddHHmmss");
		req.requestCode			= csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
		req.userId				= csGlobalData.globalData.UserId;
		req.itemCode			= this.itemCode;
		req.purchaseKey 		= csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000") + itemCode;
		// Carries whatever payId globalData holds, which onPayCallback stores just before it
		// starts Work.
		req.purchaseId			= csGlobalData.globalData.payId;
		
		StringBuilder output 	= new StringBuilder ();
		JsonWriterSettings setting = new JsonWriterSettings ();
		JsonWriter write 		= new JsonWriter (output, setting);
		write.Write(req);
		
		string message 			= write.TextWriter.ToString ();

		// Overwrites any earlier uk with the fixed key before encrypting.
		csGlobalData.globalData.uk 			= DefineString.UK_KEY;
		string data				= AESHelper.encrypt(message, csGlobalData.globalData.uk);
		
		UnityEngine.Debug.Log("PurchaseMoneyPoint message : " + message);

		WWWForm form 			= new WWWForm ();
		form.AddField ("data", data);
		
		StringBuilder builder = new StringBuilder ();
		builder.Append(DefineString.URL_SERVER);
		builder.Append(m_strReqURL);
		string http				= builder.ToString ();
		WWW www					= new WWW (http, form);
		
		yield return www;
		
		while(!www.isDone)
		{
			yield return www;
		}
		
		if (www.isDone) {
			if (www.error == null) {
				string purchaseMoneyPoint = www.data;
				
				Parser (purchaseMoneyPoint);
			} else {
				csBlocknText.BlocknTextDelete ();
				Debug.Log ("ERROR: " + www.error);
				CsTextPopup csTextPopup	= GameObject.Find("Crayg").GetComponent<CsTextPopup>();	
				// The transport error text is put in front of the popup message.
				csTextPopup.Popup(www.error + "\n通信故障。请重启游戏。", "CsGameQuitButton");
			}
		}
	}
	
	public void Parser (string jsonString) {
		// The reply key is the first six characters of requestcode, then REPLY_SALT, then the last
		// six characters, so it only matches the request sent by Work.
		csGlobalData.globalData.sk 	= csGlobalData.globalData.requestcode.Substring (0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring (csGlobalData.globalData.requestcode.Length - 6, 6);
		string decData			= AESHelper.decrypt (jsonString, csGlobalData.globalData.sk);
		JSONNode responseDataN			= JSON.Parse (decData);
		serverStatus					= responseDataN["serverStatus"]; 
		serverRequestCode				= responseDataN["requestCode"];
		
		UnityEngine.Debug.Log("PurchaseMoneyPoint dec : " + decData);
		
		if (serverStatus.Equals ("AHS0000")) {
			
			// Balances, grade and purchase count are replaced with the server's values.
			csInGamePlayerData.classPlayer.usermoneypoint	= responseDataN["userMoneyPoint"].AsInt;
			csInGamePlayerData.classPlayer.useractivepoint	= responseDataN["userActivePoint"].AsInt;
			csInGamePlayerData.classPlayer.useractivecount	= responseDataN["userActiveCount"].AsInt;
			
			csGlobalData.globalData.usergrade				= responseDataN["userGrade"].AsInt;
			csGlobalData.globalData.buygarnetcount  		= responseDataN["BuyMoneyPointCount"].AsInt;
			
			load = true;

			csBlocknText.BlocknTextDelete ();
			System.Text.StringBuilder sb			= new System.Text.StringBuilder();
			sb.Append("已完成石榴石购买。");
			// With the benefit flag, a line is added to the message. Without it, the current local
			// time is saved under SavePaymentPopupTime in PlayerPrefs in DateTime's default string
			// format.
			if(m_bPaymentBenefit)
			{
				sb.Append("\n\n(结算优惠待遇：赠送邮寄奖励石榴石)");
			}
			else
			{
				PlayerPrefs.SetString ("SavePaymentPopupTime", System.DateTime.Now.ToString());
			}

			CsTextPopup			csTextPopup		= GameObject.Find("Crayg").GetComponent<CsTextPopup>();	
			csTextPopup.Popup(sb.ToString(), "CsPopupCloseButton");
		}else if (serverStatus.Equals ("AHS0001")) {
			
			CsTextPopup			csTextPopup		= GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			
			csBlocknText.BlocknTextDelete ();
			
			csTextPopup.Popup("认证书错误。", "CsPopupCloseButton");
		} else {
			CsTextPopup			csTextPopup		= GameObject.Find("Crayg").GetComponent<CsTextPopup>();	
			
			csBlocknText.BlocknTextDelete ();
			csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton");
		}

		// Runs after every status, whether or not it was a success.
		if(m_bPaymentBenefit && (m_goDestroyTarget != null))
		{
			Destroy (m_goDestroyTarget);
		}


		// These purchase fields are cleared after every response, with purchaseTime and
		// purchaseState set back to 0, so the next purchase starts from empty values.
		csGlobalData.globalData.orderId					= string.Empty;
		csGlobalData.globalData.packageName				= string.Empty;
		csGlobalData.globalData.productId				= string.Empty;
		csGlobalData.globalData.purchaseTime			= 0;
		csGlobalData.globalData.purchaseState			= 0;
		csGlobalData.globalData.developerPayLoad		= string.Empty;
		csGlobalData.globalData.purchaseToken			= string.Empty;

		csGlobalData.globalData.young					= string.Empty;
		csGlobalData.globalData.ti						= string.Empty;
		// Advances seq, then rebuilds sk from the first and last six characters of the server's
		// requestCode around temp.
		csGlobalData.globalData.seq++;
		csGlobalData.globalData.sk 	= serverRequestCode.Substring (0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring (serverRequestCode.Length - 6, 6);
	}
}
