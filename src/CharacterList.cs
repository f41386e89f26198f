/*
 * Loads the player's owned characters, their equipped parts, cards and pets from the server and
 * merges them into the in-game player data. Update waits until Auth reports loaded, then once
 * either starts Work or, when IsReqServerData is false, marks itself loaded without a request.
 * Work builds and encrypts the request like the other calls, records the request code for the
 * reply key, and hands the reply to Parser. Parser decrypts it, upserts each character and part
 * into the purchase lists, fills the equipment slots, saves through CsUserDataManager, and
 * advances the sequence number and key for the next request.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using JsonFx;
using SimpleJSON;

/// <summary>
/// JSON request body; the writer emits these public fields under their own names, so renaming one
/// changes the key the server receives.
/// </summary>
public class REQ_CharacterList
{
    public string clientStatus;
    public string requestDate;
    public string requestCode;
    public long userId;
}
public class CharacterList : MonoBehaviour 
{
    private CsBlocknText csBlocknText;
    private MainFriendInfo mainFriendInfo;

    private CsInGamePlayerData csInGamePlayerData;
    private CsGlobalData csGlobalData;
    private CsLoadingTableCharacterInfo chaTableInfo;

    private Auth auth;
    /// <summary>
    /// True after a successful reply, or at once when no server data is requested; exposed through
    /// GetIsLoad.
    /// </summary>
    private bool load;
    private string serverStatus;
    private string serverRequestCode;
    /// <summary>
    /// Makes the body of Update run once, after Auth has loaded.
    /// </summary>
    private bool oneTimeCheck;
    // Use this for initialization
    void Start()
    {
        mainFriendInfo = GameObject.Find("Auth").GetComponent<MainFriendInfo>();
        csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
        auth = GameObject.Find("Auth").GetComponent<Auth>();
        chaTableInfo = GameObject.Find("TableData").GetComponent<CsLoadingTableCharacterInfo>();

        load = false;
        oneTimeCheck = true;
    }
    // Update is called once per frame
    void Update()
    {
        // Polled every frame; the one-time check is only used up once Auth reports loaded.
        if (auth.GetIsLoad())
        {
            if (oneTimeCheck)
            {
                oneTimeCheck = false;
                // When server data is not requested, the existing local player data is kept and
                // the component reports loaded without a request.
                if (csInGamePlayerData.IsReqServerData)
                {
                    StartCoroutine("Work");
                }
                else
                {
                    load = true;
                }
            }
        }
    }
    public bool GetIsLoad()
    {
        return load;
    }
    public IEnumerator Work()
    {
        Debug.Log("CharacterList Work");
        // Stored for Parser, which cuts the reply key from it; the same string goes out as
        // requestCode, for example seq 12 padded to "00012".
        csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
        
        REQ_CharacterList _req = new REQ_CharacterList()
        {
            clientStatus = "ABC0000",
            requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss"),
            requestCode = string.Concat(csGlobalData.globalData.acountKey, csGlobalData.globalData.seq.ToString("00000")),//20150000000
            userId = csGlobalData.globalData.UserId
        };

        // json string
        StringBuilder output = new StringBuilder();
        JsonWriterSettings _setting = new JsonWriterSettings();
        JsonWriter _write = new JsonWriter(output, _setting);
        _write.Write(_req);
        string message = _write.TextWriter.ToString();
        Debug.Log("CharacterList message : " + message);
        // The request is encrypted with the fixed key; the reply uses a different key derived in
        // Parser.
        csGlobalData.globalData.uk = DefineString.UK_KEY;

        //암호화하고
        string strMessage = AESHelper.encrypt(message, csGlobalData.globalData.uk);

        WWWForm _form = new WWWForm();
        _form.AddField("data", strMessage);

        StringBuilder _sbHTTP = new StringBuilder();
        _sbHTTP.Append(DefineString.URL_SERVER);
        _sbHTTP.Append("Character/CharacterList");
        string http = _sbHTTP.ToString();

        WWW www = new WWW(http, _form);

        // A yielded WWW resumes the coroutine when the transfer ends; the loop yields again only
        // if it has not finished.
        yield return www;
        while (!www.isDone)
        {
            yield return www;
        }

        if (www.isDone == true)
        {
            if (www.error == null)
            {
                string characterList = www.data;

                Parser(characterList);
            }
            else
            {
                //ロックを解除
                csBlocknText.BlocknTextDelete();
                //TEXTPOPUP

                Debug.Log("ERROR: " + www.error);
                CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
                csTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton",false);
            }
        }
    }

    public void Parser(string jsonString)
    {
        string temp = jsonString;

        // The reply key is the stored request code's first six and last six characters around the
        // salt, so Work's code for this same request must still be in requestcode.
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);

        string temp3 = AESHelper.decrypt(temp, csGlobalData.globalData.sk);

        SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse(temp3);

        serverStatus = (string)N["serverStatus"];
        serverRequestCode = (string)N["requestCode"];

        int cardscount = 0;
        // Only ABS0000 counts as success; any other status shows a quit popup and leaves load
        // false.
        if (serverStatus.Equals("ABS0000"))
        {
            int iCount = N["characters"].Count;

            Debug.Log("iCount === " + iCount);

            string strChaCode = string.Empty;
            string strPartCode = string.Empty;

            int characterIndex = 0;
            for (int i = 0; i < iCount; i++)
            {
                strChaCode = (string)N["characters"][i]["chaCode"];

                // Existing entries are updated in place and missing ones appended, so loading
                // again does not duplicate characters.
                PurchaseChaInfo purchaseChaInfo = csInGamePlayerData.playerInfo.listPurchaseChaCode.Find(rhs => rhs.ChaCode.Equals(strChaCode));

                if (purchaseChaInfo == null)
                {
                    purchaseChaInfo = new PurchaseChaInfo();
                    csInGamePlayerData.playerInfo.listPurchaseChaCode.Add(purchaseChaInfo);
                }

                purchaseChaInfo.ChaCode = strChaCode;
                purchaseChaInfo.ChaLevel = N["characters"][i]["chaLevel"].AsInt;
                purchaseChaInfo.ChaExp = N["characters"][i]["chaExp"].AsInt;

                // Every chaCode in the reply must exist in the character table, because its Index
                // picks the slot in all per-character arrays below.
                ChaInfo chaInfo = chaTableInfo.ChaInfoTable.list.Find(rhs => rhs.ChaCode.Equals(strChaCode));
                characterIndex = chaInfo.Index;

                csInGamePlayerData.classPlayer.chacode[characterIndex] = (string)N["characters"][i]["chaCode"];

                // Despite its name, this counts the parts of the current character and is reset
                // for each character.
                cardscount = N["characters"][i]["parts"].Count;
                for (int j = 0; j < cardscount; j++)
                {
                    strPartCode = (string)N["characters"][i]["parts"][j]["partCode"];

                    PurchasePartInfo purchasePartInfo = csInGamePlayerData.playerInfo.listPurchaseInfo.Find(rhs => rhs.PartCode.Equals(strPartCode));

                    if (purchasePartInfo == null)
                    {
                        Debug.Log("info null strPartCode === " + strPartCode);
                        purchasePartInfo = new PurchasePartInfo();
                        csInGamePlayerData.playerInfo.listPurchaseInfo.Add(purchasePartInfo);
                    }

                    purchasePartInfo.PartCode = strPartCode;
                    purchasePartInfo.PartLevel = N["characters"][i]["parts"][j]["partLevel"].AsInt;
                    purchasePartInfo.PartType = (string)N["characters"][i]["parts"][j]["partType"];

                    // parttype holds one entry per character, so after this loop it keeps the type
                    // of that character's last part.
                    csInGamePlayerData.classPlayer.parttype[characterIndex] = (string)N["characters"][i]["parts"][j]["partType"];

                    // Letters A to F fill per-character arrays at characterIndex, while Y and Z
                    // write the single card and pet fields, so a later character's card or pet
                    // replaces an earlier one; other letters are kept only in the purchase list.
                    if (csInGamePlayerData.classPlayer.parttype[characterIndex] == "A")
                    {//무기.
                        csInGamePlayerData.classPlayer.weapon[characterIndex] = (string)N["characters"][i]["parts"][j]["partCode"];
                    }
                    else if (csInGamePlayerData.classPlayer.parttype[characterIndex] == "B")
                    {//총.
                        csInGamePlayerData.classPlayer.gun[characterIndex] = (string)N["characters"][i]["parts"][j]["partCode"];
                    }
                    else if (csInGamePlayerData.classPlayer.parttype[characterIndex] == "C")
                    {//헤드.
                        csInGamePlayerData.classPlayer.head[characterIndex] = (string)N["characters"][i]["parts"][j]["partCode"];
                    }
                    else if (csInGamePlayerData.classPlayer.parttype[characterIndex] == "D")
                    {//바디.
                        csInGamePlayerData.classPlayer.body[characterIndex] = (string)N["characters"][i]["parts"][j]["partCode"];
                    }
                    else if (csInGamePlayerData.classPlayer.parttype[characterIndex] == "E")
                    {//효과.
                        csInGamePlayerData.classPlayer.arms[characterIndex] = (string)N["characters"][i]["parts"][j]["partCode"];
                    }
                    else if (csInGamePlayerData.classPlayer.parttype[characterIndex] == "F")
                    {//신발.
                        csInGamePlayerData.classPlayer.legs[characterIndex] = (string)N["characters"][i]["parts"][j]["partCode"];
                    }
                    else if (csInGamePlayerData.classPlayer.parttype[characterIndex] == "Y")
                    {//카드.
                        csInGamePlayerData.classPlayer.card = (string)N["characters"][i]["parts"][j]["partCode"];
                    }
                    else if (csInGamePlayerData.classPlayer.parttype[characterIndex] == "Z")
                    {//펫.
                        csInGamePlayerData.classPlayer.pet = (string)N["characters"][i]["parts"][j]["partCode"];
                    }
                }

            }

            // Owned cards are upserted into the same purchase list as parts; the equipped card is
            // set here only while it is still empty, so a Y part already equipped takes
            // precedence.
            for (int k = 0; k < N["cards"].Count; k++)
            {
                strPartCode = (string)N["cards"][k]["partCode"];

                PurchasePartInfo purchasePartInfo = csInGamePlayerData.playerInfo.listPurchaseInfo.Find(rhs => rhs.PartCode == strPartCode);

                if (purchasePartInfo == null)
                {
                    purchasePartInfo = new PurchasePartInfo();
                    csInGamePlayerData.playerInfo.listPurchaseInfo.Add(purchasePartInfo);
                }

                purchasePartInfo.PartCode = strPartCode;
                purchasePartInfo.PartType = (string)N["cards"][k]["partType"];
                purchasePartInfo.PartLevel = N["cards"][k]["partLevel"].AsInt;

                if (string.IsNullOrEmpty(csInGamePlayerData.classPlayer.card))
                {
                    csInGamePlayerData.classPlayer.card = strPartCode;
                }
            }

            // Pets follow the same rule: the first listed pet is equipped only if no pet is set
            // yet.
            for (int l = 0; l < N["pets"].Count; l++)
            {
                strPartCode = (string)N["pets"][l]["partCode"];

                PurchasePartInfo purchasePartInfo = csInGamePlayerData.playerInfo.listPurchaseInfo.Find(rhs => rhs.PartCode == strPartCode);

                if (purchasePartInfo == null)
                {
                    purchasePartInfo = new PurchasePartInfo();
                    csInGamePlayerData.playerInfo.listPurchaseInfo.Add(purchasePartInfo);
                }

                purchasePartInfo.PartCode = strPartCode;
                purchasePartInfo.PartType = (string)N["pets"][l]["partType"];
                purchasePartInfo.PartLevel = N["pets"][l]["partLevel"].AsInt;

                if (string.IsNullOrEmpty(csInGamePlayerData.classPlayer.pet))
                {
                    csInGamePlayerData.classPlayer.pet = strPartCode;
                }
            }


            // Runs after all slots are filled, and the merged data is then saved.
            csInGamePlayerData.UpdatePartCode();

            GnUnitySingleton<CsUserDataManager>.instance.Save();

            // Sequence and key advance only after the data is merged; the failure branch below
            // advances them too, so the next request code differs after any decoded reply.
            csGlobalData.globalData.seq += 1;
            csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);

            load = true;
        }
        else
        {
            //ロックを解除
            csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("CharacterList 通信故障。请重启游戏。", "CsGameQuitButton", false);
            csGlobalData.globalData.seq += 1;
            csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);
        }
    }
}
