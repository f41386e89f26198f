/*
 * Loads the shop listing for one character and fills ShopManager with it. On the first Update it
 * picks a character code and starts Work, which sends an encrypted REQ_UserGachaInfo to
 * Gacha/UserGachaInfo. Parser decrypts the reply with a key derived from globalData.requestcode,
 * replaces ShopManager.Shop, refreshes the list and restarts the shop countdown. The request code,
 * seq and sk live in shared global data, so if another request is started before this reply is
 * parsed, it replaces the code the reply key depends on.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using JsonFx;
using SimpleJSON;

/// <summary>
/// chaCode selects the character whose shop the server returns; the other fields follow the common
/// request layout.
/// </summary>
public class REQ_UserGachaInfo
{
    public string clientStatus;     //클라이언트 상태 값 ("클라이언트 기능 정해진 값")
    public string requestDate;      //요청 시간
    public string requestCode;      //본인 식별 시리얼 값
    public long userId;             //유저 고유번호
    public string chaCode;          //캐릭터 코드
}

/// <summary>
/// [서버에게 구입 요청할 파츠 정보를 받는 클래스]
/// </summary>
public class UserGachaInfo : MonoBehaviour
{
    //정보 요청시 필요 스크립트
    private CsBlocknText          csBlocknText          = null;
    private CsInGamePlayerData    csInGamePlayerData    = null;
    private CsGlobalData          csGlobalData          = null;
    private ShopManager           shopManager           = null;

    /// <summary>
    /// Public, so other scripts can read it directly as well as through GetIsLoad. It is set true
    /// only on the APS0000 status.
    /// </summary>
    public bool                   load  = false;          //로드 체크

    private string                serverStatus;           //서버와 통신 후 서버의 응답 상태 값
    private string                serverRequestCode;      //서버에서 생성한 요청 식별자

    /// <summary>
    /// Holds the character code of the last request so that Parser can pass it to UpdateShopList.
    /// </summary>
    private string                strReqChaCode;



    /// <summary>
    /// Lets Update start the request only once after Start, which sets it to true; Update clears it
    /// before anything else.
    /// </summary>
    private bool oneTimeCheck = true;

    // Use this for initialization
    void Start()
    {
        csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
        // Taken from this GameObject rather than found by name, so ShopManager must sit on the
        // same object as this component.
        shopManager = gameObject.GetComponent<ShopManager>();

        load = false;

        oneTimeCheck = true;

    }

    // Update is called once per frame
    void Update()
    {
        if (oneTimeCheck)
        {
            oneTimeCheck = false;
            // Requests the character being shown if it appears in listPurchaseChaCode. Otherwise
            // Find returns null and the code at currentChar is used instead. This local hides the
            // field of the same name; Work copies its argument into the field.
            string strReqChaCode = csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.iShowChaIndex];
            PurchaseChaInfo pc = csInGamePlayerData.playerInfo.listPurchaseChaCode.Find(
                rhs => rhs.ChaCode.Equals(strReqChaCode)
                );
            if (pc == null)
                strReqChaCode = csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar];
            // Started by method name, using the string overload that passes the chosen code as
            // Work's single argument.
            StartCoroutine("Work", strReqChaCode);
        }
    }

    // 로드 완료 체크
    public bool GetIsLoad()
    {
        return load;
    }

	// 유저의 파츠 구입 정보를 요청하는 루틴
	//Json 형식으로 요청 전송 및 응답 받으면 값 저장

	public IEnumerator Work(string chacode)
    {
        // The block stays up until BlocknTextDelete runs in the transport error branch or in
        // either Parser branch.
        csBlocknText.BlocknText("正在读取商店信息中。", true);

        // 특정 서버로 통신 했으면 체크 값을 올려준다.
        csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");

        // clientStatus is fixed at APC0000 for this request. The request code is built the same
        // way as the requestcode stored above, so Parser can derive the matching reply key.
        REQ_UserGachaInfo req = new REQ_UserGachaInfo
        {
            // 어떤 기능인지 정해진 값 
            clientStatus = "APC0000",
            requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss"),
            requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000"),
            userId = csGlobalData.globalData.UserId,
            chaCode = chacode,
        };

        strReqChaCode = chacode;

        // json 형식으로 보내줄거에요~
        var output = new System.Text.StringBuilder();
        JsonFx.JsonWriterSettings setting = new JsonFx.JsonWriterSettings();
        JsonFx.JsonWriter write = new JsonFx.JsonWriter(output, setting);
        write.Write(req);


        string message = write.TextWriter.ToString();
        csGlobalData.globalData.uk = DefineString.UK_KEY;
        // The body is encrypted with uk, which is reset from DefineString.UK_KEY before every
        // send.
        string data = AESHelper.encrypt(message, csGlobalData.globalData.uk);

        WWWForm form = new WWWForm();
        form.AddField("data", data);
        System.Text.StringBuilder csBuidler = new System.Text.StringBuilder();
        csBuidler.Append(DefineString.URL_SERVER);
        csBuidler.Append("Gacha/UserGachaInfo");
        string http = csBuidler.ToString();
        WWW www = new WWW(http, form);
        yield return www;


        while (!www.isDone)
        {
            yield return www;
        }

        if (www.isDone)
        {
            // A null error means only that the transport worked; the server status is judged in
            // Parser.
            if (www.error == null)
            {
                var userGachaInfo = www.data;
                Parser(userGachaInfo);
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
        string ciphertext = jsonString;
        // The reply key is the first six characters of requestcode, REPLY_SALT, then the last six
        // characters. This needs requestcode to be at least six characters long.
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);
        string decrypttest = AESHelper.decrypt(ciphertext, csGlobalData.globalData.sk);
        JSONNode _json = SimpleJSON.JSON.Parse(decrypttest);
        serverStatus = _json["serverStatus"];
        serverRequestCode = _json["requestCode"];

        // Counted before the status check, but used only in the success branch.
        int iPartCount = _json["parts"].Count;
        
        if (serverStatus.Equals("APS0000"))
        {
            // shopTime is taken from gachaRemainTime before the countdown coroutine is restarted
            // below.
            shopManager.shopTime = _json["gachaRemainTime"].AsInt;

            // Clearing first means the shop holds exactly the parts of this reply, in the order
            // the server sent them.
            shopManager.Shop.Clear();

            for (int i = 0; i < iPartCount; i++)
            {
                ShopItemClass sic = new ShopItemClass();

                sic.parttype = _json["parts"][i]["partType"];                   // 상점 파츠 타입
                sic.partcode = _json["parts"][i]["partCode"];                   // 상점 파츠 코드

                shopManager.Shop.Add(sic);
                
            }

            // 상점 리스트 업데이트
            shopManager.UpdateShopList(strReqChaCode);
            
            load = true;

            // 로딩되는 동안 파츠의 이름을 보여준다.
            shopManager.ItemNameLabel();

            // 상점 갱신 시긴 카운트
            shopManager.StopCoroutine("ShopCount");
            // Stopping by name first ends any ShopCount started under the same string on
            // shopManager, so only one countdown is running after a reload.
            shopManager.StartCoroutine("ShopCount");

            // 블락 해제
            csBlocknText.BlocknTextDelete();
        }

        else
        {
            // Any status other than APS0000 leaves the shop unchanged and shows a popup that quits
            // the game.
            csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);
        }
        //재생성 해준다.
        csGlobalData.globalData.seq++;
        // Runs on both branches: seq moves on for the next request code, and sk is rebuilt from
        // the server's requestCode around temp.
        csGlobalData.globalData.sk = (serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6));
    }
}
