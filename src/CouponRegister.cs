/*
 * Redeems a coupon code with the server and applies the resulting money balance. Work shows a
 * blocking message, builds a REQ_CouponRegister from globalData.acountKey, seq and UserId,
 * encrypts it and posts it to Coupon/CouponRegister. Parser decrypts the reply, picks a popup by
 * status, and advances the shared seq and sk for every reply. GetIsLoad lets callers poll whether
 * a redemption succeeded.
 */
using UnityEngine;
using System.Collections;

public class REQ_CouponRegister 
{
	public string clientStatus; // 요청 구분
	public string requestDate; // 요청 일시(년월일시분초)
	public string requestCode; // 요청 구분(거래 키)
	public long userId; // 사용자 번호
	public string couponCode; // 쿠폰 코드
}

public class CouponRegister : MonoBehaviour 
{
	private CsBlocknText csBlocknText;
	private CsInGamePlayerData csInGamePlayerData;
	private CsGlobalData csGlobalData;

	/// <summary>
	/// Set true only on a BKS0000 reply; nothing here resets it, so it stays true for later calls.
	/// </summary>
	private bool load;

	private string serverStatus;
	private string serverRequestCode;

	void Start () 
	{
		csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		
		load = false;
	}
	
	public bool GetIsLoad()
	{
		return load;
	}

	public IEnumerator Work(string code)
	{
		// The blocking text stays up until Parser or the error branch removes it.
		csBlocknText.BlocknText("쿠폰 정보를 보내는중입니다", true, false);

        // acountKey plus seq as five digits, e.g. seq 7 appends "00007"; Parser cuts six
        // characters from each end, so the result needs at least six.
        csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
        
        REQ_CouponRegister req = new REQ_CouponRegister
        {
            clientStatus = "BKC0000",
            requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss"),
            requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000"),
            userId = csGlobalData.globalData.UserId
        };
        string codeback = code;
        // In the Windows editor the last character is dropped, e.g. "ABCD1" becomes "ABCD"; an
        // empty code there makes Substring throw.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
			code = code.Substring(0, code.Length - 1);
        }
		else
		{
			code = codeback;
		}
		req.couponCode = code;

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
        builder.Append("Coupon/CouponRegister");
		WWW www = new WWW(builder.ToString(), form);

		yield return www;
		
		while(!www.isDone)
	    {
	            yield return www;
	    }
	    if(www.isDone)
	    {
	            if(www.error == null)
	            {
	                string couponRegister = www.data;

	                Parser(couponRegister);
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
        // The decryption key is six leading characters of requestcode, then REPLY_SALT, then six
        // trailing characters.
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);
        var ss = AESHelper.decrypt(tmp, csGlobalData.globalData.sk);
        var m = SimpleJSON.JSON.Parse(ss);
        serverStatus = (string)m["serverStatus"];
        serverRequestCode = (string)m["requestCode"];
        if (serverStatus.Equals("BKS0000"))
        {
            // Only the success branch updates the player's balance, from the reply's
            // userMoneyPoint.
            csInGamePlayerData.classPlayer.usermoneypoint = m["userMoneyPoint"].AsInt;
            
			load = true;

			// Each branch removes the blocking text before its popup; only unknown statuses use
			// the quit handler, while the known ones use a close handler.
			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			csTextPopup.Popup("荑좏룿???깅줉?섏??듬땲??", "CsPopupCloseButton", false);
        }
		else if (serverStatus.Equals("BKS0001"))
        {
			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			csTextPopup.Popup("?녿뒗 荑좏룿 踰덊샇 ?낅땲??", "CsPopupCloseButton", false);
        }
        else if (serverStatus.Equals("BKS0002"))
        {
			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			csTextPopup.Popup("?대? ?깅줉??荑좏룿 ?낅땲??", "CsPopupCloseButton", false);
        }
		else if(serverStatus.Equals("BKS0003"))
		{
			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			csTextPopup.Popup("", "CsPopupCloseButton", false);
		}
        else
        {
			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);
        }

        // Runs after every parsed reply, success or not, so the next request uses a new seq and a
        // key built with globalData.temp from the reply's requestCode.
        csGlobalData.globalData.seq++;
        csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);
    }
}
