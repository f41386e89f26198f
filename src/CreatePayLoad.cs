/*
 * Asks the server for a purchase payload before an in-app purchase. Work reads the item code from
 * the PurchaseMoneyPoint on the "CCS" object, posts an encrypted REQ_CreatePayLoad to
 * Purchase/CreatePayLoad and hands the reply to Parser. On status AESA000, Parser initializes
 * GoogleIAB with the returned public key, stores the payload in globalData.pl and sets the flag
 * read by GetIsLoad.
 */
using UnityEngine;
using System.Collections;

public class REQ_CreatePayLoad 
{
	public string clientStatus; // 요청 구분
	public string requestDate; // 요청 일시(년월일시분초)
	public string requestCode; // 요청 구분(거래 키)
	public long userId; // 사용자 번호
	public string itemCode; // 아이템 코드
}

public class CreatePayLoad : MonoBehaviour 
{
	private CsBlocknText csBlocknText;
	private CsGlobalData csGlobalData;
	private PurchaseMoneyPoint purchaseMoneyPoint;

	private bool load;

	private string serverStatus;
	private string serverRequestCode;

	private void Start () 
	{
		csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		// itemCode is read when Work runs, so it must be set on PurchaseMoneyPoint before Work
		// starts.
		purchaseMoneyPoint = GameObject.Find("CCS").GetComponent<PurchaseMoneyPoint>();

		load = false;
	}

	private void Update () 
	{
	}

	public bool GetIsLoad()
	{
		return load;
	}

	public IEnumerator Work()
	{
		// This blocking text is removed in Parser only on failure; on success it stays up.
		csBlocknText.BlocknText("Create PayLoad.", false, false);

        // Same scheme as coupons: acountKey followed by seq as five digits, which Parser needs to
        // rebuild the reply key.
        csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
        
        REQ_CreatePayLoad req = new REQ_CreatePayLoad
        {
            clientStatus = "AECA000",
            requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss"),
            requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000"),
            userId = csGlobalData.globalData.UserId,
			itemCode = purchaseMoneyPoint.itemCode
        };

        System.Text.StringBuilder output = new System.Text.StringBuilder();
        JsonFx.JsonWriterSettings setting = new JsonFx.JsonWriterSettings();
        JsonFx.JsonWriter write = new JsonFx.JsonWriter(output, setting);
        write.Write(req);
        string message = write.TextWriter.ToString();

        csGlobalData.globalData.uk = DefineString.UK_KEY;
        
        string data = AESHelper.encrypt(message, csGlobalData.globalData.uk);
        WWWForm form = new WWWForm();
        form.AddField("data", data);

        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(DefineString.URL_SERVER);
		builder.Append("Purchase/CreatePayLoad");
		string http = builder.ToString();
		WWW www = new WWW(http, form);

		yield return www;
		
		while(!www.isDone)
	    {
	            yield return www;
	    }
	    if(www.isDone)
	    {
	            if(www.error == null)
	            {
	                string createPayLoad = www.data;
					
					Parser(createPayLoad);
	            }
	            else
	            {
					csBlocknText.BlocknTextDelete();
			        Debug.Log("ERROR: " + www.error);
					CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
					csTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton", false);
	            }
	    }
	}

	public void Parser(string jsonString)
    {
		var tmp = jsonString;
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);
        var ss = AESHelper.decrypt(tmp, csGlobalData.globalData.sk);
        var m = SimpleJSON.JSON.Parse(ss);
        serverStatus = (string)m["serverStatus"];
        serverRequestCode = (string)m["requestCode"];

        // seq and sk advance only on success; a failed reply leaves them as they were before the
        // request.
        if (serverStatus.Equals("AESA000")) 
        {
            // The public key comes from each successful reply, so GoogleIAB is initialized again
            // on every call.
            GoogleIAB.init((string)m["publicKey"]);
            csGlobalData.globalData.pl = (string)m["payLoad"];
			load = true;
            csGlobalData.globalData.seq++;
            // The next key puts globalData.temp between six characters from each end of the
            // reply's requestCode, which must have at least six.
            csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);
        }
        else
        {

			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			// Any other status shows a popup wired to the quit button.
			csTextPopup.Popup("CreatePayLoad 通信故障。请重启游戏。", "CsGameQuitButton", false);
        }
    }
}
