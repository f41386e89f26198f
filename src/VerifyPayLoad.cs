/*
 * Asks the server to verify a purchase payload before the purchase goes ahead. Nothing in this
 * class starts Work, so another component must start it after storing the payload in
 * globalData.serverpl and the item code in PurchaseMoneyPoint. Work encrypts and posts a
 * REQ_VerifyPayLoad, and Parser decrypts the reply. On the success status, Parser advances the
 * sequence and starts the PurchaseMoneyPoint coroutine on this same object to carry on with the
 * purchase.
 */
using UnityEngine;
using System.Collections;
using JsonFx;
using System.IO;
using System.Text;
using JsonFx.Json;
using System.Collections.Generic;
using SimpleJSON;



public class REQ_VerifyPayLoad
{
        public string	clientStatus;
        public string	requestDate;			
        public string	requestCode;
        public long		userId;
        public string	payLoad;
        public string	itemCode;
}
public class VerifyPayLoad : MonoBehaviour {

	CsBlocknText csBlocknText;
	CsGlobalData csGlobalData;
	PurchaseMoneyPoint purchaseMoneyPoint;
	
	bool load;
	
	string serverStatus;
	string serverRequestCode;
	
	// Use this for initialization
	void Start () {
		csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		// This reference is only read for itemCode when the request is built; Parser looks up the
		// PurchaseMoneyPoint it restarts on this object instead.
		purchaseMoneyPoint = GameObject.Find("CCS").GetComponent<PurchaseMoneyPoint>();
		
		load = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public bool GetIsLoad(){
		return load;
	}
	
	public IEnumerator Work(){
		
		// Parser rebuilds the reply key from this stored value, so it must be set before the reply
		// arrives.
		csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + (csGlobalData.globalData.seq).ToString("00000");
		
		REQ_VerifyPayLoad req = new REQ_VerifyPayLoad();
		
		req.clientStatus	= "AECB000";
		req.requestDate		= System.DateTime.Now.ToString ("yyyyMMddHHmmss");
		req.requestCode		= csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
		req.userId			= csGlobalData.globalData.UserId;
		req.payLoad			= csGlobalData.globalData.serverpl;
		req.itemCode		= purchaseMoneyPoint.itemCode;								
		
        StringBuilder output = new StringBuilder ();
        var setting = new JsonWriterSettings(); 
        JsonWriter write = new JsonWriter (output, setting);
        write.Write (req);
        string message = write.TextWriter.ToString ();
	    
	    
		csGlobalData.globalData.uk = DefineString.UK_KEY;


		string data = AESHelper.encrypt(message, csGlobalData.globalData.uk);
		
		WWWForm form = new WWWForm();
		form.AddField("data", data);
		
		StringBuilder strBuilder = new StringBuilder ();
		strBuilder.Append(DefineString.URL_SERVER);
		strBuilder.Append("Purchase/VerifyPayLoad");
		
		string http = strBuilder.ToString();
		
		WWW www = new WWW(http, form);
	
		yield return www;
		while(!www.isDone){
			yield return www;
			// Logs download progress on each frame while the request is still running.
			Debug.Log(www.progress);
		}

		if(www.isDone)
		{
			if(www.error == null)
			{
				string createPayLoad = www.data;
				
				Parser(createPayLoad);
			}
			else {
				
				csBlocknText.BlocknTextDelete();
				
				Debug.Log("ERROR: " + www.error);
				
				CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
				// Transport errors show the error text above the message, with a quit button.
				csTextPopup.Popup(www.error + "\n通信故障。请重启游戏。", "CsGameQuitButton", false);
			}
		}
	}
	
	public void Parser(string jsonString){
		
		string check_uuid = jsonString;
		
		csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);

		string dec_sk_uuid = AESHelper.decrypt(check_uuid, csGlobalData.globalData.sk);
		
		JSONNode jsn_uuid		= JSON.Parse(dec_sk_uuid);
		
		serverStatus		= jsn_uuid["serverStatus"];
	    serverRequestCode	= jsn_uuid["requestCode"];
		

		// Only this status sets load and advances seq; both failure branches leave seq unchanged,
		// so a later request reuses the same request code.
		if(serverStatus.Equals("AESB000")) {
			
			load = true;
			
			csGlobalData.globalData.seq++;
			csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);
			
			gameObject.GetComponent<PurchaseMoneyPoint>().StartCoroutine("Work");
			
		}
		else if(serverStatus.Equals("AESB001")) {
			
			csBlocknText.BlocknTextDelete();
			
			CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			// This status shows the raw status code with a close button so play can continue,
			// while any other status offers only the quit button.
			csTextPopup.Popup(serverStatus, "CsPopupCloseButton", false);			
		}
		else {
			
			csBlocknText.BlocknTextDelete();
			
			CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			csTextPopup.Popup(serverStatus, "CsGameQuitButton", false);
		}

	}
	
}
