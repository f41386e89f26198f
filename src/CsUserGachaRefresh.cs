/*
 * Asks the server to refresh the shop listing for the selected character and handles each status
 * the reply can carry. Work takes the clientStatus from its caller and attaches a purchaseKey only
 * for AQC0001. It then encrypts the JSON and posts it to Gacha/UserGachaRefresh. Parser decrypts
 * with a key derived from globalData.requestcode and updates the currency total. On the two shop
 * statuses it rebuilds ShopManager.Shop and restarts its countdown; the other known statuses only
 * show popups. Like the other request classes, it finishes by advancing seq and rebuilding sk.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using JsonFx;
using SimpleJSON;

/// <summary>
/// Compared with REQ_UserGachaInfo, this adds purchaseKey, which Work leaves null unless the status
/// is AQC0001.
/// </summary>
public class REQ_UserGachaRefresh
{
    public string clientStatus;     //클라이언트 상태 값 ("클라이언트 기능 정해진 값")
    public string requestDate;      //요청 시간
    public string requestCode;      //본인 식별 시리얼 값
    public long userId;             //유저 고유번호
    public string chaCode;          //캐릭터 코드
    public string purchaseKey;      //화폐 확인용 키
}

/// <summary>
/// [서버에게 구입 요청할 파츠 정보를 받는 클래스]
/// </summary>
public class UserGachaRefresh : MonoBehaviour
{
    //정보 요청시 필요 스크립트 
    private CsBlocknText            csBlocknText            = null;
    private CsInGamePlayerData      csInGamePlayerData      = null;
    private CsGlobalData            csGlobalData            = null;
    private ShopManager             shopManager             = null;
    /// <summary>
    /// Looked up under CCS/SoundManagerSE and used only for the failure sound on AQS0004.
    /// </summary>
    private CsMenuSoundSE           csMenuSoundSE           = null;

    public bool                   load  = false;          //로드 체크

    private string                serverStatus;           //서버와 통신 후 서버의 응답 상태 값
    private string                serverRequestCode;      //서버에서 생성한 요청 식별자

    /// <summary>
    /// Character code sent with the last request, kept for the UpdateShopList call in Parser.
    /// </summary>
    private string                strReqChaCode;



    // Use this for initialization
    void Start()
    {
        csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
        shopManager = gameObject.GetComponent<ShopManager>();
        csMenuSoundSE = GameObject.Find("CCS/SoundManagerSE").GetComponent<CsMenuSoundSE>();

        load = false;
        
    }

    void Update()
    {

    }

    // 로드 완료 체크
    public bool GetIsLoad()
    {
        return load;
    }

	// 유저의 상점 강제 갱신 정보를 요청하는 루틴
	//Json 형식으로 요청 전송 및 응답 받으면 값 저장

	public IEnumerator Work(string text)
    {
        // Every path through Work and Parser that completes removes this block again with
        // BlocknTextDelete.
        csBlocknText.BlocknText("正在更新机甲库信息。", true);

        // 특정 서버로 통신 했으면 체크 값을 올려준다.
        csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");

        // clientStatus is whatever the caller passes, so the caller chooses the request kind.
        // chaCode is the character at selectingChar, whereas UserGachaInfo starts from
        // iShowChaIndex.
        REQ_UserGachaRefresh req = new REQ_UserGachaRefresh
        {
            // 어떤 기능인지 정해진 값 
            clientStatus = text,
            requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss"),
            requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000"),
            userId = csGlobalData.globalData.UserId,
            chaCode = csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.selectingChar],
        };

        strReqChaCode = req.chaCode;

        // For AQC0001 the purchase key is the request code with EA000 appended, so request code
        // K123456700042 gives K123456700042EA000. Any other status sends purchaseKey as null.
        string itemCode = "EA000";
        if (text.Equals("AQC0001"))
        {
            req.purchaseKey = req.requestCode + itemCode;
        }
        else { req.purchaseKey = null; }

        // json 형식으로 보내줄거에요~
        var output = new System.Text.StringBuilder();
        JsonFx.JsonWriterSettings setting = new JsonFx.JsonWriterSettings();
        JsonFx.JsonWriter write = new JsonFx.JsonWriter(output, setting);
        write.Write(req);

        string message = write.TextWriter.ToString();
        csGlobalData.globalData.uk = DefineString.UK_KEY;
        // Encrypted with uk, reset from DefineString.UK_KEY on each send; the reply uses a
        // different key.
        string data = AESHelper.encrypt(message, csGlobalData.globalData.uk);

        WWWForm form = new WWWForm();
        form.AddField("data", data);
        System.Text.StringBuilder csBuidler = new System.Text.StringBuilder();
        csBuidler.Append(DefineString.URL_SERVER);
        csBuidler.Append("Gacha/UserGachaRefresh");
        string http = csBuidler.ToString();
        WWW www = new WWW(http, form);
        yield return www;


        while (!www.isDone)
        {
            yield return www;
        }

        if (www.isDone)
        {
            // Only transport failures are handled here; server statuses are sorted out in Parser.
            if (www.error == null)
            {
                var userGachaRefresh = www.data;
                Parser(userGachaRefresh);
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
        // Reply key: the first six and last six characters of requestcode around REPLY_SALT.
        // requestcode must be at least six characters long.
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);
        string decrypttest = AESHelper.decrypt(ciphertext, csGlobalData.globalData.sk);

        JSONNode _json = SimpleJSON.JSON.Parse(decrypttest);
        serverStatus = _json["serverStatus"];
        serverRequestCode = _json["requestCode"];

        int iPartCount = _json["parts"].Count;

        //보유하고 있는 화폐
        csInGamePlayerData.classPlayer.usermoneypoint = _json["userMoneyPoint"].AsInt;
        
        // The currency total is written before this check, so every reply status, including the
        // error ones, replaces usermoneypoint with the server's value.
        if (serverStatus.Equals("AQS0000"))
        {
            // AQS0000 rebuilds the shop and restarts the countdown without showing a popup.
            shopManager.shopTime = _json["gachaRemainTime"].AsInt;

            shopManager.Shop.Clear();

            for (int i = 0; i < iPartCount; i++)
            {
                ShopItemClass sic = new ShopItemClass();

                sic.parttype = _json["parts"][i]["partType"];                       // 상점 파츠 타입
                sic.partcode = _json["parts"][i]["partCode"];                       // 상점 파츠 코드

                shopManager.Shop.Add(sic);
            }

            // 상점 리스트 업데이트
            shopManager.UpdateShopList(strReqChaCode);

            load = true;

            // 로딩되는 동안 파츠의 이름을 보여준다.
            shopManager.ItemNameLabel();

            // 상점 갱신 시간 카운트
            shopManager.StopCoroutine("ShopCount");
            shopManager.StartCoroutine("ShopCount");

            // 블락 해제
            csBlocknText.BlocknTextDelete();
        }
        else if (serverStatus.Equals("AQS0001"))
        {
            // AQS0001 repeats the AQS0000 rebuild step for step and then shows a completion popup,
            // so any change to the rebuild must be made in both branches to keep them equal.
            shopManager.shopTime = _json["gachaRemainTime"].AsInt;

            shopManager.Shop.Clear();

            for (int i = 0; i < iPartCount; i++)
            {
                ShopItemClass sic = new ShopItemClass();

                sic.parttype = _json["parts"][i]["partType"];                       // 상점 파츠 타입
                sic.partcode = _json["parts"][i]["partCode"];                       // 상점 파츠 코드

                shopManager.Shop.Add(sic);
            }

            // 상점 리스트 업데이트
            shopManager.UpdateShopList(strReqChaCode);

            load = true;

            // 로딩되는 동안 파츠의 이름을 보여준다.
            shopManager.ItemNameLabel();

            // 상점 갱신 시간 카운트
            shopManager.StopCoroutine("ShopCount");
            // The countdown is restarted by name, so the stop call just above keeps a second
            // ShopCount from running.
            shopManager.StartCoroutine("ShopCount");

            // 블락 해제
            csBlocknText.BlocknTextDelete();

            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("完成机甲库目录更新。", "CsPopupCloseButton", false);
        }

        else if (serverStatus.Equals("AQS0002"))
        {
            // AQS0002 and AQS0003 leave the shop and load untouched and only show a popup that can
            // be closed.
            csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("还没到更新时间。", "CsPopupCloseButton", false);
        }

        else if (serverStatus.Equals("AQS0003"))
        {
            csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("重复的值。", "CsPopupCloseButton", false);
        }
        else if (serverStatus.Equals("AQS0004"))
        {
            // AQS0004 plays the failure sound before its popup. The popup's button target is
            // CsGarnetPurchasePopupOpen, and its last argument is true, unlike the other popups
            // here.
            csMenuSoundSE.Fail();
            csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("石榴石不足。充值石榴石吗？", "CsGarnetPurchasePopupOpen", true);
        }

        else
        {
            // Unknown statuses lift the block and show a popup that quits the game.
            csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);
        }
        //재생성 해준다.
        csGlobalData.globalData.seq++;
        // Shared tail for every status: seq advances and sk is rebuilt from the server's
        // requestCode with temp between the slices.
        csGlobalData.globalData.sk = (serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6));
    }
}
