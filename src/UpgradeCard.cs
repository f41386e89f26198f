/*
 * Upgrades a card-type part through the game server and refreshes the client views with the
 * result. Work sends a REQ_UpgradePart to URL_UPGRADE_CARD, using m_strPartCode and the shared
 * globalData counters. Parser decrypts the reply with a key derived from the shared requestcode.
 * On success it takes the part code, character code, type and new level from the reply itself,
 * updates the stored part level and the wallet, saves, and rebuilds the part settings and parts
 * book views. Every decoded reply advances seq and rebuilds sk.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx;
using SimpleJSON;

//json형식으로 재화 및 파츠 정보를 서버에 요청한다.
public class UpgradeCard : MonoBehaviour
{
    /// <summary>
    /// These are found by name in Start, except csShowPart, which Parser assigns only when a
    /// PartSettingManager object exists.
    /// </summary>
    CsBlocknText csBlocknText = null;
    CsShowPart csShowPart = null;
    CsMenuSoundSE csMenuSoundSE = null;
    CsInGamePlayerData csInGamePlayerData = null;
    CsGlobalData csGlobalData = null;

    private string serverStatus;

    private string serverRequestCode;

    /// <summary>
    /// The caller sets these before Work. m_strPartCode goes into the request, and m_strPartName is
    /// used only in the success popup.
    /// </summary>
    [HideInInspector]
    public string m_strPartName = null;
    [HideInInspector]
    public string m_strPartCode = null;

    // Use this for initialization
    void Start()
    {
        csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
        csMenuSoundSE = GameObject.Find("CCS/SoundManagerSE").GetComponent<CsMenuSoundSE>();
    }

    /// <summary>
    /// Work must run after Start. A transport error shows a popup with the quit button and skips
    /// Parser, so seq stays the same.
    /// </summary>
    public IEnumerator Work()
    {
        csBlocknText.BlocknText(DefineString.UP_PARTS, true);

        // 특정 서버로 통신 했으면 체크 값을 올려준다.
        csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");

        // requestCode equals the shared requestcode set just above; Parser derives the reply key
        // from that shared copy.
        REQ_UpgradePart req = new REQ_UpgradePart
        {
            // 어떤 기능인지 정해진 값 
            clientStatus = "AYC0000",
            requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss"),
            requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000"),
            userId = csGlobalData.globalData.UserId,
            partCode = m_strPartCode,
        };

        // purchaseKey is requestCode followed by partCode. For example, code "abcdefgh00003" with
        // part "p1" gives "abcdefgh00003p1".
        req.purchaseKey = req.requestCode + req.partCode;

        // json 형식으로 보내줄거에요~
        var output = new System.Text.StringBuilder();
        JsonFx.JsonWriterSettings setting = new JsonFx.JsonWriterSettings();
        JsonFx.JsonWriter write = new JsonFx.JsonWriter(output, setting);
        write.Write(req);

        string message = write.TextWriter.ToString();
        csGlobalData.globalData.uk = DefineString.UK_KEY;
        string data = AESHelper.encrypt(message, csGlobalData.globalData.uk);

        WWWForm form = new WWWForm();
        form.AddField("data", data);
        System.Text.StringBuilder csBuidler = new System.Text.StringBuilder();
        csBuidler.Append(DefineString.URL_SERVER);
        // The card endpoint receives the same request type that UpgradePart sends to
        // URL_UPGRADE_PART.
        csBuidler.Append(DefineString.URL_UPGRADE_CARD);
        string http = csBuidler.ToString();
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
                var UpgradeCard = www.data;
                Parser(UpgradeCard);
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

    /// <summary>
    /// Parser works like the other Parser methods: it decrypts, reads the status and request code,
    /// takes one branch per status, then updates seq and sk.
    /// </summary>
    public void Parser(string jsonString)
    {
        string ciphertext = jsonString;
        // The reply key is requestcode's first six characters, then REPLY_SALT, then its last six.
        // requestcode must be at least six characters long.
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);
        string decrypttest = AESHelper.decrypt(ciphertext, csGlobalData.globalData.sk);

        JSONNode _json = SimpleJSON.JSON.Parse(decrypttest);
        serverStatus = _json["serverStatus"];
        serverRequestCode = _json["requestCode"];

        // On AYS0000 the upgrade succeeded, and everything below uses the reply's values.
        if (serverStatus.Equals("AYS0000"))
        {
            // The effect starts only if the PartSettingManager object and component exist;
            // otherwise an error is logged and the refresh goes on.
            GameObject objPartMng = GameObject.Find("PartSettingManager");
            PartSettingManager psm = objPartMng ? (objPartMng.GetComponent<PartSettingManager>()) : null;
            if (psm != null)
            {
                psm.StartFX();
            }
            else { Debug.LogError("csPartsettingManager is null!"); }
            // These values come from the reply, not from the fields set by the caller.
            string strCompletePartCode = _json["partCode"];

            string strPartChaCode = _json["chaCode"];

            string strPartType = _json["partType"];

            int iPartLevel = _json["partLevel"].AsInt;

            csInGamePlayerData.classPlayer.usermoneypoint = _json["userMoneyPoint"].AsInt;
            csInGamePlayerData.classPlayer.usergold = _json["userGold"].AsInt;

            // The upgraded part must already be in listPurchaseInfo. List.Find returns null when
            // no entry has that code.
            PurchasePartInfo purchasePart = csInGamePlayerData.playerInfo.listPurchaseInfo.Find(
            rhs => rhs.PartCode.Equals(strCompletePartCode)
            );

            purchasePart.PartLevel = iPartLevel;

            // 키우기 정보 갱신
            csInGamePlayerData.UpdatePartCode();

            // 클라이언트 정보 저장
            GnUnitySingleton<CsUserDataManager>.instance.Save();

            // 파츠 설정 관리
            GameObject objSettingPart = GameObject.Find("PartSettingManager");

            if (objSettingPart)
            {
                csShowPart = objSettingPart.GetComponent<CsShowPart>();
            }

            // The shown list is rebuilt for the reply's character and type, and the current part
            // object is replaced by PartShow(true) with oneTimeCheck set.
            if (csShowPart != null)
            {
                csShowPart.SetPartList(strPartChaCode, strPartType);

                PartSettingManager m_PartSettingManager = objSettingPart.GetComponent<PartSettingManager>();
                if ((csShowPart.partObject) != null)
                {
                    csShowPart.PartDelete();
                }

                m_PartSettingManager.type = strPartType;
                csShowPart.oneTimeCheck = true;
                csShowPart.PartShow(true);
                if (m_PartSettingManager != null)
                {
                    m_PartSettingManager.ButtonLoad();
                }
                else
                {
                    Debug.LogError("partSettingManager is null");
                }
            }

            // If the parts book popup is open, its list is refreshed from the updated data.
            GameObject objPartPopup = GameObject.Find("PartsPopup");
            if (objPartPopup != null)
            {
                PartsBookManager pbm = objPartPopup.GetComponent<PartsBookManager>();
                pbm.UpdatePartList();
            }

            csMenuSoundSE.Success();

            csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup(m_strPartName + DefineString.UP_SUCCESS, "CsPopupCloseButton", false);
        }

        else if (serverStatus.Equals("AYS0001"))
        {
            // AYS0001 and AYS0002 only show a popup with the close button, and the wallet and
            // level stay unchanged.
            csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("重复的值。", "CsPopupCloseButton", false);
        }

        else if (serverStatus.Equals("AYS0002"))
        {
            csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("是最高级别装备。", "CsPopupCloseButton", false);
        }

        else if (serverStatus.Equals("AYS0003"))
        {
            // AYS0003 plays the fail sound and offers the gold top-up popup.
            csMenuSoundSE.Fail();
            csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("金币不足。充值金币吗？", "CsGoldPurchasePopupOpen", true);
        }

        else
        {
            // Any unknown status shows a popup with the quit button.
            csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);
        }
        //재생성 해준다.
        csGlobalData.globalData.seq++;
        // The next sk is the server requestCode's first six characters, then temp, then its last
        // six.
        csGlobalData.globalData.sk = (serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6));
    }
}
