/*
 * Loads the player's four characters from the game server and writes their totals into shared
 * player data. Work builds a request whose code is the account key plus a five-digit sequence,
 * serializes it with JsonFx, AES-encrypts it and posts it. A successful reply goes to Parser.
 * Parser decrypts the reply with a key built from the stored request code, adds each slot's base,
 * level and equipped-part stats, and derives attack speed and delay. In the GameLoad scene it then
 * applies the special-ability bonuses for the current and relay characters, advances the sequence
 * and prepares the next reply key. Start must run before Work, and Work must set requestcode
 * before Parser runs.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using System.Linq;
using SimpleJSON;


// 유저 정보 가져오기

public class CharacterList2 : MonoBehaviour
{
    /// <summary>
    /// Component on the "Crayg" object that shows and removes the loading text. Both Work and
    /// Parser remove it on every path that finishes or fails.
    /// </summary>
    private CsBlocknText csBlocknText;
    /// <summary>
    /// Only assigned inside Parser, when partLoad is set and a "PartSettingManager" object exists
    /// in the scene.
    /// </summary>
    private PartSettingManager partSettingManager;

    /// <summary>
    /// Target of everything Parser reads; its classPlayer arrays are indexed by character slot, and
    /// Parser writes slots 0 to 3.
    /// </summary>
    private CsInGamePlayerData csInGamePlayerData;
    /// <summary>
    /// Shared exchange state: acountKey and seq make the request code, requestcode is kept for
    /// decryption, and uk, sk and temp are the keys and key part used to encrypt and decrypt.
    /// </summary>
    private CsGlobalData csGlobalData;

    private CsShowPart showpart;

    /// <summary>
    /// Becomes true only after Parser handles a success status. In this class only Start clears it,
    /// so after the first load it stays true through later calls of Work.
    /// </summary>
    public bool load;
    /// <summary>
    /// Status string from the decrypted reply; "AOS0000" selects the success path and any other
    /// value shows the error popup.
    /// </summary>
    private string serverStatus;
    /// <summary>
    /// The reply's own requestCode. Its first and last six characters frame the key stored in sk
    /// for the next exchange.
    /// </summary>
    private string serverRequestCode;

    /// <summary>
    /// Public flag that other code sets before a load. After a successful parse Parser clears it
    /// and passes the part type between the part-setting and parts-book screens.
    /// </summary>
    public bool partLoad;

    /// <summary>
    /// Caches components by object name. GameObject.Find returns null when no object has that name,
    /// so a missing "Crayg" or "GlobalData" object makes the GetComponent call throw here. Both
    /// global components come from the same object.
    /// </summary>
    void Start()
    {
        csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();

        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
        
        load = false;
        partLoad = false;
    }

    /// <summary>
    /// Lets callers poll for completion while the Work coroutine is still waiting on the network.
    /// </summary>
    public bool GetIsLoad()
    {
        return load;
    }

    /// <summary>
    /// Coroutine that must be started with StartCoroutine. The flag is passed to both boolean
    /// parameters of BlocknText. Parsing runs inside this coroutine once the download ends.
    /// </summary>
    public IEnumerator Work(bool flag)
    {
        // In the part-setting lobby, any loading text already shown is removed before the new one
        // is created below.
        if (Application.loadedLevelName.Equals("Lobby(PartSetting)") == true)
        {
            csBlocknText.BlocknTextDelete();
        }

        // 블록넷텍스트 실행
        csBlocknText.BlocknText("机器人正在加载", flag, flag);

        // The code is stored because Parser needs it later to build the reply key. For example,
        // account key "K1234567" with seq 42 gives "K123456700042": the "00000" format pads seq to
        // at least five digits, and larger numbers simply grow longer. Parser takes the first six
        // and last six characters of this code, so it must be at least six characters long.
        csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
        // The request carries the same code computed the same way as the stored copy, the local
        // time as a 14-digit yyyyMMddHHmmss stamp, a fixed client status and the user id.
        REQ_CharacterList2 req = new REQ_CharacterList2
        {
            clientStatus = "AOC0000",
            requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss"),
            requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000"),
            userId = csGlobalData.globalData.UserId
        };

        // JsonFx writes the serialized request into this builder.
        StringBuilder output = new StringBuilder();

        JsonFx.JsonWriterSettings setting = new JsonFx.JsonWriterSettings();
        // Default writer settings are used; the writer wraps the builder above.
        JsonFx.JsonWriter write = new JsonFx.JsonWriter(output, setting);

        write.Write(req);
        // Reads the JSON back from the writer's TextWriter, which holds the same text written into
        // output.
        string message = write.TextWriter.ToString();

        // The outgoing key is reset to the fixed UK_KEY on every call. Replies are decrypted with
        // sk instead, which is derived from the request code.
        csGlobalData.globalData.uk = DefineString.UK_KEY;
        // The whole JSON request is AES-encrypted, and only the ciphertext is sent.
        string data = AESHelper.encrypt(message, csGlobalData.globalData.uk);

        WWWForm form = new WWWForm();
        // The server receives the ciphertext in a single form field named "data".
        form.AddField("data", data);

        // The endpoint is the base server URL followed by the controller path, so URL_SERVER must
        // end with a path separator.
        StringBuilder Address = new StringBuilder();
        Address.Append(DefineString.URL_SERVER);
        Address.Append("Character/CharacterList");

        // Passing a form makes WWW send a POST request.
        WWW www = new WWW(Address.ToString(), form);

        // Yielding the WWW object suspends the coroutine until the download finishes; the loop
        // below only yields again if it is still running.
        yield return www;

        while (!www.isDone)
        {
            yield return www;
        }

        if (www.isDone)
        {
            // A null error means the transfer itself worked. The server's own status is checked
            // later, after decryption.
            if (www.error == null)
            {
                string characterList2 = www.data;
                // Parsing runs right away in the same frame. Any exception it throws ends the
                // coroutine at this point.
                Parser(characterList2);
            }
            else
            {
                // On a network failure the loading text is removed, load stays false and seq is
                // not advanced, so the player can only quit through the popup.
                csBlocknText.BlocknTextDelete();

                Debug.Log("ERROR: " + www.error);
                // The popup is looked up on the same "Crayg" object each time it is needed and is
                // not cached.
                CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
                // Shows a fixed message with a quit button.
                csTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton", false);
            }
        }

    }

    /// <summary>
    /// Public, but it depends on Work having stored requestcode first. The key is built from that
    /// stored code, not from anything in jsonString.
    /// </summary>
    public void Parser(string jsonString)
    {
        string JsonMessage = jsonString;

        //복호화 ( 받을때는 requestCode 앞 6자리 + 고정 키 + requestCode 뒤 6자리 )
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);
        // The key built just above joins six characters from each end of the stored request code
        // around REPLY_SALT. With "K123456700042" that is "K12345" + salt + "700042".
        string jsonString2 = AESHelper.decrypt(JsonMessage, csGlobalData.globalData.sk);

        // The decrypted text is parsed with SimpleJSON, and every later field is read from this
        // node by its key.
        JSONNode request = JSON.Parse(jsonString2);

        // The string conversion of the node is used directly, so the status must exist for the
        // Equals call below.
        serverStatus = request["serverStatus"];

        serverRequestCode = request["requestCode"];


        // Recomputed for each slot from that character's parts array.
        int partscount = 0;


        if (serverStatus.Equals("AOS0000"))
        {
            // Always reads exactly four character slots (0 to 3), so the reply and every per-slot
            // array must hold at least four entries.
            for (int i = 0; i < 4; i++)
            {
                // The number of parts sets how many entries the inner loop reads for this slot.
                partscount = request["characters"][i]["parts"].Count;
                csInGamePlayerData.classPlayer.chacode[i] = (string)request["Characters"][i]["ChaCode"];
                csInGamePlayerData.classPlayer.chaname[i] = (string)request["Characters"][i]["ChaName"];

                // Level and experience values are read as integers.
                csInGamePlayerData.classPlayer.level[i] = request["Characters"][i]["ChaLevel"].AsInt;
                csInGamePlayerData.classPlayer.exp[i] = request["Characters"][i]["ChaExp"].AsInt;
                csInGamePlayerData.classPlayer.maxexp[i] = request["Characters"][i]["ChaLevelExp"].AsInt;

                // att_speed holds the raw server value for now. After all parts are added it
                // becomes raw*0.1 + dex*0.01, and att_delay becomes 60/(att_speed*100). For
                // example, raw 10 with total dex 20 gives 1.0+0.2 = 1.2, so the delay is 60/120 =
                // 0.5. A speed of zero gives an infinite float delay, not an exception.
                csInGamePlayerData.classPlayer.att_speed[i] = request["characters"][i]["chaAttackSpeed"].AsFloat;
                // Base stats overwrite the slot's old values, so each parse starts the totals
                // fresh from the server values.
                csInGamePlayerData.classPlayer.att[i] = request["characters"][i]["chaAttackPower"].AsFloat;
                csInGamePlayerData.classPlayer.hp[i] = request["characters"][i]["chaHP"].AsFloat;
                csInGamePlayerData.classPlayer.dex[i] = request["characters"][i]["chaQuick"].AsFloat;
                csInGamePlayerData.classPlayer.critical[i] = request["characters"][i]["chaCritical"].AsFloat;
                csInGamePlayerData.classPlayer.character_gold_bonus[i] = request["characters"][i]["chaBonusGold"].AsFloat;
                csInGamePlayerData.classPlayer.character_score_bonus[i] = request["characters"][i]["chaBonusScore"].AsFloat;

                // Level bonuses are added on top of the base stats. Attack speed gets no level
                // term.
                csInGamePlayerData.classPlayer.att[i] += request["characters"][i]["levelAttackPower"].AsFloat;
                csInGamePlayerData.classPlayer.hp[i] += request["characters"][i]["levelHP"].AsFloat;
                csInGamePlayerData.classPlayer.dex[i] += request["characters"][i]["levelQuick"].AsFloat;
                csInGamePlayerData.classPlayer.critical[i] += request["characters"][i]["levelCritical"].AsFloat;
                csInGamePlayerData.classPlayer.character_gold_bonus[i] += request["characters"][i]["levelBonusGold"].AsFloat;
                csInGamePlayerData.classPlayer.character_score_bonus[i] += request["characters"][i]["levelBonusScore"].AsFloat;

                // Purchase prices are read as integers and do not affect stats.
                csInGamePlayerData.classPlayer.moneyprice[i] = request["characters"][i]["MoneyPointPrice"].AsInt;
                csInGamePlayerData.classPlayer.goldprice[i] = request["characters"][i]["GoldPrice"].AsInt;



                // Each part is routed by its type letter through separate if blocks. Letters other
                // than A–F, Y and Z are ignored. If two parts share a letter, the later one
                // overwrites the earlier one.
                for (int j = 0; j < partscount; j++)
                {

                    // parttype[i] is overwritten for every part, so after the loop it holds the
                    // type of this slot's last part.
                    csInGamePlayerData.classPlayer.parttype[i] = (string)request["characters"][i]["parts"][j]["partType"];
                    // Type A fills the weapon arrays for this slot: identity fields first, then
                    // stats as the part value plus its level value.
                    if (csInGamePlayerData.classPlayer.parttype[i] == "A")
                    {
                        csInGamePlayerData.classPlayer.weaponpartnum[i] = request["characters"][i]["parts"][j]["partNum"].AsInt;
                        csInGamePlayerData.classPlayer.weapon[i] = (string)request["characters"][i]["parts"][j]["partCode"];
                        csInGamePlayerData.classPlayer.weaponlevel[i] = request["characters"][i]["parts"][j]["partLevel"].AsInt;

                        // Part base stats overwrite, so a slot without an A part keeps whatever
                        // weapon values its arrays already held.
                        csInGamePlayerData.classPlayer.weaponattack[i] = request["characters"][i]["parts"][j]["partAttackPower"].AsFloat;
                        csInGamePlayerData.classPlayer.weaponhp[i] = request["characters"][i]["parts"][j]["partHP"].AsFloat;
                        csInGamePlayerData.classPlayer.weapondex[i] = request["characters"][i]["parts"][j]["partQuick"].AsFloat;
                        csInGamePlayerData.classPlayer.weaponcritical[i] = request["characters"][i]["parts"][j]["partCritical"].AsFloat;
                        csInGamePlayerData.classPlayer.weaponbonusgold[i] = request["characters"][i]["parts"][j]["partBonusGold"].AsFloat;
                        csInGamePlayerData.classPlayer.weaponbonusscore[i] = request["characters"][i]["parts"][j]["partBonusScore"].AsFloat;



                        // Level stats are added to the part stats just set. For example,
                        // partAttackPower 20 with levelAttackPower 5 gives weaponattack 25.
                        csInGamePlayerData.classPlayer.weaponattack[i] += request["characters"][i]["parts"][j]["levelAttackPower"].AsFloat;
                        csInGamePlayerData.classPlayer.weaponhp[i] += request["characters"][i]["parts"][j]["levelHP"].AsFloat;
                        csInGamePlayerData.classPlayer.weapondex[i] += request["characters"][i]["parts"][j]["levelQuick"].AsFloat;
                        csInGamePlayerData.classPlayer.weaponcritical[i] += request["characters"][i]["parts"][j]["levelCritical"].AsFloat;
                        csInGamePlayerData.classPlayer.weaponbonusgold[i] += request["characters"][i]["parts"][j]["levelBonusGold"].AsFloat;
                        csInGamePlayerData.classPlayer.weaponbonusscore[i] += request["characters"][i]["parts"][j]["levelBonusScore"].AsFloat;


                        // The weapon's two special-ability ids feed the sa1 and sa2 switches in
                        // the GameLoad block. Without an A part, the previous ids stay in place.
                        csInGamePlayerData.classPlayer.sa1[i] = request["characters"][i]["parts"][j]["specialAbility1"].AsInt;
                        csInGamePlayerData.classPlayer.sa2[i] = request["characters"][i]["parts"][j]["specialAbility2"].AsInt;
                    }

                    // Type B fills the gun arrays in the same base-plus-level way. Below, the gun
                    // adds to every total except attack.
                    if (csInGamePlayerData.classPlayer.parttype[i] == "B")
                    {
                        csInGamePlayerData.classPlayer.gunpartnum[i] = request["characters"][i]["parts"][j]["partNum"].AsInt;
                        csInGamePlayerData.classPlayer.gun[i] = (string)request["characters"][i]["parts"][j]["partCode"];
                        // Part number, code and level identify the equipped gun for this slot.
                        csInGamePlayerData.classPlayer.gunlevel[i] = request["characters"][i]["parts"][j]["partLevel"].AsInt;

                        csInGamePlayerData.classPlayer.gunattack[i] = request["characters"][i]["parts"][j]["partAttackPower"].AsFloat;
                        csInGamePlayerData.classPlayer.gunhp[i] = request["characters"][i]["parts"][j]["partHP"].AsFloat;
                        csInGamePlayerData.classPlayer.gundex[i] = request["characters"][i]["parts"][j]["partQuick"].AsFloat;
                        csInGamePlayerData.classPlayer.guncritical[i] = request["characters"][i]["parts"][j]["partCritical"].AsFloat;
                        csInGamePlayerData.classPlayer.gunbonusgold[i] = request["characters"][i]["parts"][j]["partBonusGold"].AsFloat;
                        csInGamePlayerData.classPlayer.gunbonusscore[i] = request["characters"][i]["parts"][j]["partBonusScore"].AsFloat;


                        // Level stats are added on top of the gun's part stats just read.
                        csInGamePlayerData.classPlayer.gunattack[i] += request["characters"][i]["parts"][j]["levelAttackPower"].AsFloat;
                        csInGamePlayerData.classPlayer.gunhp[i] += request["characters"][i]["parts"][j]["levelHP"].AsFloat;
                        csInGamePlayerData.classPlayer.gundex[i] += request["characters"][i]["parts"][j]["levelQuick"].AsFloat;
                        csInGamePlayerData.classPlayer.guncritical[i] += request["characters"][i]["parts"][j]["levelCritical"].AsFloat;
                        csInGamePlayerData.classPlayer.gunbonusgold[i] += request["characters"][i]["parts"][j]["levelBonusGold"].AsFloat;
                        csInGamePlayerData.classPlayer.gunbonusscore[i] += request["characters"][i]["parts"][j]["levelBonusScore"].AsFloat;

                    }

                    // Type C fills the head arrays in the same base-plus-level way.
                    if (csInGamePlayerData.classPlayer.parttype[i] == "C")
                    {
                        csInGamePlayerData.classPlayer.headpartnum[i] = request["characters"][i]["parts"][j]["partNum"].AsInt;
                        csInGamePlayerData.classPlayer.head[i] = (string)request["characters"][i]["parts"][j]["partCode"];
                        csInGamePlayerData.classPlayer.headlevel[i] = request["characters"][i]["parts"][j]["partLevel"].AsInt;

                        csInGamePlayerData.classPlayer.headattack[i] = request["characters"][i]["parts"][j]["partAttackPower"].AsFloat;
                        csInGamePlayerData.classPlayer.headhp[i] = request["characters"][i]["parts"][j]["partHP"].AsFloat;
                        csInGamePlayerData.classPlayer.headdex[i] = request["characters"][i]["parts"][j]["partQuick"].AsFloat;
                        csInGamePlayerData.classPlayer.headcritical[i] = request["characters"][i]["parts"][j]["partCritical"].AsFloat;
                        csInGamePlayerData.classPlayer.headbonusgold[i] = request["characters"][i]["parts"][j]["partBonusGold"].AsFloat;
                        csInGamePlayerData.classPlayer.headbonusscore[i] = request["characters"][i]["parts"][j]["partBonusScore"].AsFloat;

                        csInGamePlayerData.classPlayer.headattack[i] += request["characters"][i]["parts"][j]["levelAttackPower"].AsFloat;
                        csInGamePlayerData.classPlayer.headhp[i] += request["characters"][i]["parts"][j]["levelHP"].AsFloat;
                        csInGamePlayerData.classPlayer.headdex[i] += request["characters"][i]["parts"][j]["levelQuick"].AsFloat;
                        csInGamePlayerData.classPlayer.headcritical[i] += request["characters"][i]["parts"][j]["levelCritical"].AsFloat;
                        csInGamePlayerData.classPlayer.headbonusgold[i] += request["characters"][i]["parts"][j]["levelBonusGold"].AsFloat;
                        csInGamePlayerData.classPlayer.headbonusscore[i] += request["characters"][i]["parts"][j]["levelBonusScore"].AsFloat;
                    }

                    // Type D fills the body arrays in the same base-plus-level way.
                    if (csInGamePlayerData.classPlayer.parttype[i] == "D")
                    {
                        csInGamePlayerData.classPlayer.bodypartnum[i] = request["characters"][i]["parts"][j]["partNum"].AsInt;
                        csInGamePlayerData.classPlayer.body[i] = (string)request["characters"][i]["parts"][j]["partCode"];
                        csInGamePlayerData.classPlayer.bodylevel[i] = request["characters"][i]["parts"][j]["partLevel"].AsInt;

                        csInGamePlayerData.classPlayer.bodyattack[i] = request["characters"][i]["parts"][j]["partAttackPower"].AsFloat;
                        csInGamePlayerData.classPlayer.bodyhp[i] = request["characters"][i]["parts"][j]["partHP"].AsFloat;
                        csInGamePlayerData.classPlayer.bodydex[i] = request["characters"][i]["parts"][j]["partQuick"].AsFloat;
                        csInGamePlayerData.classPlayer.bodycritical[i] = request["characters"][i]["parts"][j]["partCritical"].AsFloat;
                        csInGamePlayerData.classPlayer.bodybonusgold[i] = request["characters"][i]["parts"][j]["partBonusGold"].AsFloat;
                        csInGamePlayerData.classPlayer.bodybonusscore[i] = request["characters"][i]["parts"][j]["partBonusScore"].AsFloat;

                        csInGamePlayerData.classPlayer.bodyattack[i] += request["characters"][i]["parts"][j]["levelAttackPower"].AsFloat;
                        csInGamePlayerData.classPlayer.bodyhp[i] += request["characters"][i]["parts"][j]["levelHP"].AsFloat;
                        csInGamePlayerData.classPlayer.bodydex[i] += request["characters"][i]["parts"][j]["levelQuick"].AsFloat;
                        csInGamePlayerData.classPlayer.bodycritical[i] += request["characters"][i]["parts"][j]["levelCritical"].AsFloat;
                        csInGamePlayerData.classPlayer.bodybonusgold[i] += request["characters"][i]["parts"][j]["levelBonusGold"].AsFloat;
                        csInGamePlayerData.classPlayer.bodybonusscore[i] += request["characters"][i]["parts"][j]["levelBonusScore"].AsFloat;
                    }

                    // Type E fills the arms arrays in the same base-plus-level way.
                    if (csInGamePlayerData.classPlayer.parttype[i] == "E")
                    {
                        csInGamePlayerData.classPlayer.armspartnum[i] = request["characters"][i]["parts"][j]["partNum"].AsInt;
                        csInGamePlayerData.classPlayer.arms[i] = (string)request["characters"][i]["parts"][j]["partCode"];
                        csInGamePlayerData.classPlayer.armslevel[i] = request["characters"][i]["parts"][j]["partLevel"].AsInt;

                        csInGamePlayerData.classPlayer.armsattack[i] = request["characters"][i]["parts"][j]["partAttackPower"].AsFloat;
                        csInGamePlayerData.classPlayer.armshp[i] = request["characters"][i]["parts"][j]["partHP"].AsFloat;
                        csInGamePlayerData.classPlayer.armsdex[i] = request["characters"][i]["parts"][j]["partQuick"].AsFloat;
                        csInGamePlayerData.classPlayer.armscritical[i] = request["characters"][i]["parts"][j]["partCritical"].AsFloat;
                        csInGamePlayerData.classPlayer.armsbonusgold[i] = request["characters"][i]["parts"][j]["partBonusGold"].AsFloat;
                        csInGamePlayerData.classPlayer.armsbonusscore[i] = request["characters"][i]["parts"][j]["partBonusScore"].AsFloat;

                        csInGamePlayerData.classPlayer.armsattack[i] += request["characters"][i]["parts"][j]["levelAttackPower"].AsFloat;
                        csInGamePlayerData.classPlayer.armshp[i] += request["characters"][i]["parts"][j]["levelHP"].AsFloat;
                        csInGamePlayerData.classPlayer.armsdex[i] += request["characters"][i]["parts"][j]["levelQuick"].AsFloat;
                        csInGamePlayerData.classPlayer.armscritical[i] += request["characters"][i]["parts"][j]["levelCritical"].AsFloat;
                        csInGamePlayerData.classPlayer.armsbonusgold[i] += request["characters"][i]["parts"][j]["levelBonusGold"].AsFloat;
                        csInGamePlayerData.classPlayer.armsbonusscore[i] += request["characters"][i]["parts"][j]["levelBonusScore"].AsFloat;
                    }

                    // Type F fills the legs arrays in the same base-plus-level way.
                    if (csInGamePlayerData.classPlayer.parttype[i] == "F")
                    {
                        csInGamePlayerData.classPlayer.legspartnum[i] = request["characters"][i]["parts"][j]["partNum"].AsInt;
                        csInGamePlayerData.classPlayer.legs[i] = (string)request["characters"][i]["parts"][j]["partCode"];
                        csInGamePlayerData.classPlayer.legslevel[i] = request["characters"][i]["parts"][j]["partLevel"].AsInt;

                        csInGamePlayerData.classPlayer.legsattack[i] = request["characters"][i]["parts"][j]["partAttackPower"].AsFloat;
                        csInGamePlayerData.classPlayer.legshp[i] = request["characters"][i]["parts"][j]["partHP"].AsFloat;
                        csInGamePlayerData.classPlayer.legsdex[i] = request["characters"][i]["parts"][j]["partQuick"].AsFloat;
                        csInGamePlayerData.classPlayer.legscritical[i] = request["characters"][i]["parts"][j]["partCritical"].AsFloat;
                        csInGamePlayerData.classPlayer.legsbonusgold[i] = request["characters"][i]["parts"][j]["partBonusGold"].AsFloat;
                        csInGamePlayerData.classPlayer.legsbonusscore[i] = request["characters"][i]["parts"][j]["partBonusScore"].AsFloat;

                        csInGamePlayerData.classPlayer.legsattack[i] += request["characters"][i]["parts"][j]["levelAttackPower"].AsFloat;
                        csInGamePlayerData.classPlayer.legshp[i] += request["characters"][i]["parts"][j]["levelHP"].AsFloat;
                        csInGamePlayerData.classPlayer.legsdex[i] += request["characters"][i]["parts"][j]["levelQuick"].AsFloat;
                        csInGamePlayerData.classPlayer.legscritical[i] += request["characters"][i]["parts"][j]["levelCritical"].AsFloat;
                        csInGamePlayerData.classPlayer.legsbonusgold[i] += request["characters"][i]["parts"][j]["levelBonusGold"].AsFloat;
                        csInGamePlayerData.classPlayer.legsbonusscore[i] += request["characters"][i]["parts"][j]["levelBonusScore"].AsFloat;
                    }

                    // Type Y card fields are single values, not per-slot arrays. Each slot's
                    // totals add whichever card values were written last, which may come from an
                    // earlier slot.
                    if (csInGamePlayerData.classPlayer.parttype[i] == "Y")
                    {
                        csInGamePlayerData.classPlayer.cardpartnum = request["characters"][i]["parts"][j]["partNum"].AsInt;
                        csInGamePlayerData.classPlayer.card = (string)request["characters"][i]["parts"][j]["partCode"];
                        csInGamePlayerData.classPlayer.cardname = (string)request["characters"][i]["parts"][j]["partName"];
                        csInGamePlayerData.classPlayer.cardlevel = request["characters"][i]["parts"][j]["partLevel"].AsInt;

                        // The card has only attack, HP, quick and critical stats; it has no gold
                        // or score bonus.
                        csInGamePlayerData.classPlayer.cardattack = request["characters"][i]["parts"][j]["partAttackPower"].AsFloat;
                        csInGamePlayerData.classPlayer.cardhp = request["characters"][i]["parts"][j]["partHP"].AsFloat;
                        csInGamePlayerData.classPlayer.carddex = request["characters"][i]["parts"][j]["partQuick"].AsFloat;
                        csInGamePlayerData.classPlayer.cardcritical = request["characters"][i]["parts"][j]["partCritical"].AsFloat;



                        // Level stats are added to the card's four part stats.
                        csInGamePlayerData.classPlayer.cardattack += request["characters"][i]["parts"][j]["levelAttackPower"].AsFloat;
                        csInGamePlayerData.classPlayer.cardhp += request["characters"][i]["parts"][j]["levelHP"].AsFloat;
                        csInGamePlayerData.classPlayer.carddex += request["characters"][i]["parts"][j]["levelQuick"].AsFloat;
                        csInGamePlayerData.classPlayer.cardcritical += request["characters"][i]["parts"][j]["levelCritical"].AsFloat;

                        // The card's ability ids are kept per slot in sa3 and sa4.
                        csInGamePlayerData.classPlayer.sa3[i] = request["characters"][i]["parts"][j]["specialAbility1"].AsInt;
                        csInGamePlayerData.classPlayer.sa4[i] = request["characters"][i]["parts"][j]["specialAbility2"].AsInt;
                    }

                    // Type Z pet fields are single values like the card, so the pet stats added to
                    // each slot are the last ones written.
                    if (csInGamePlayerData.classPlayer.parttype[i] == "Z")
                    {
                        csInGamePlayerData.classPlayer.petpartnum = request["characters"][i]["parts"][j]["partNum"].AsInt;
                        csInGamePlayerData.classPlayer.pet = (string)request["characters"][i]["parts"][j]["partCode"];
                        csInGamePlayerData.classPlayer.petname = (string)request["characters"][i]["parts"][j]["partName"];
                        csInGamePlayerData.classPlayer.petlevel = request["characters"][i]["parts"][j]["partLevel"].AsInt;

                        // The pet's bonus gold and score are read with the keys spelled as shown
                        // here, not with the spelling the other part types use.
                        csInGamePlayerData.classPlayer.petattack = request["characters"][i]["parts"][j]["partAttackPower"].AsFloat;
                        csInGamePlayerData.classPlayer.pethp = request["characters"][i]["parts"][j]["partHP"].AsFloat;
                        csInGamePlayerData.classPlayer.petdex = request["characters"][i]["parts"][j]["partQuick"].AsFloat;
                        csInGamePlayerData.classPlayer.petcritical = request["characters"][i]["parts"][j]["partCritical"].AsFloat;
                        csInGamePlayerData.classPlayer.petbonusgold = request["characters"][i]["parts"][j]["PartBonusGold"].AsFloat;
                        csInGamePlayerData.classPlayer.petbonusscore = request["characters"][i]["parts"][j]["PartBonusScore"].AsFloat;

                        csInGamePlayerData.classPlayer.petattack += request["characters"][i]["parts"][j]["levelAttackPower"].AsFloat;
                        csInGamePlayerData.classPlayer.pethp += request["characters"][i]["parts"][j]["levelHP"].AsFloat;
                        csInGamePlayerData.classPlayer.petdex += request["characters"][i]["parts"][j]["levelQuick"].AsFloat;
                        csInGamePlayerData.classPlayer.petcritical += request["characters"][i]["parts"][j]["levelCritical"].AsFloat;
                        csInGamePlayerData.classPlayer.petbonusgold += request["characters"][i]["parts"][j]["LevelBonusGold"].AsFloat;
                        csInGamePlayerData.classPlayer.petbonusscore += request["characters"][i]["parts"][j]["LevelBonusScore"].AsFloat;

                        // The pet's ability ids are kept per slot in sa5 and sa6. Parser does not
                        // read them afterwards.
                        csInGamePlayerData.classPlayer.sa5[i] = request["characters"][i]["parts"][j]["specialAbility1"].AsInt;
                        csInGamePlayerData.classPlayer.sa6[i] = request["characters"][i]["parts"][j]["specialAbility2"].AsInt;
                    }
                }

                //주무기 -> 능력치 [0] 추가
                csInGamePlayerData.classPlayer.att[i] += csInGamePlayerData.classPlayer.weaponattack[i];
                // Each part's combined value is added into the character totals that already hold
                // base plus level stats. For example, att 55 (50 base, 5 level), plus weapon 25,
                // head 3, body 4, arms 2 and legs 1, gives 90 before the card and pet are added.
                csInGamePlayerData.classPlayer.hp[i] += csInGamePlayerData.classPlayer.weaponhp[i];
                csInGamePlayerData.classPlayer.dex[i] += csInGamePlayerData.classPlayer.weapondex[i];
                csInGamePlayerData.classPlayer.critical[i] += csInGamePlayerData.classPlayer.weaponcritical[i];
                csInGamePlayerData.classPlayer.character_gold_bonus[i] += csInGamePlayerData.classPlayer.weaponbonusgold[i];
                csInGamePlayerData.classPlayer.character_score_bonus[i] += csInGamePlayerData.classPlayer.weaponbonusscore[i];

                //부무기 -> 능력치 [0] 추가
                csInGamePlayerData.classPlayer.hp[i] += csInGamePlayerData.classPlayer.gunhp[i];
                // The gun adds HP, quick, critical, gold and score, but not attack. Its attack
                // value later has the weapon's attack added to it instead, so gunattack 8 with
                // weaponattack 25 becomes 33.
                csInGamePlayerData.classPlayer.dex[i] += csInGamePlayerData.classPlayer.gundex[i];
                csInGamePlayerData.classPlayer.critical[i] += csInGamePlayerData.classPlayer.guncritical[i];
                csInGamePlayerData.classPlayer.character_gold_bonus[i] += csInGamePlayerData.classPlayer.gunbonusgold[i];
                csInGamePlayerData.classPlayer.character_score_bonus[i] += csInGamePlayerData.classPlayer.gunbonusscore[i];

                //머리 -> 능력치 [0] 추가
                csInGamePlayerData.classPlayer.att[i] += csInGamePlayerData.classPlayer.headattack[i];
                // Head stats are added to the slot totals.
                csInGamePlayerData.classPlayer.hp[i] += csInGamePlayerData.classPlayer.headhp[i];
                csInGamePlayerData.classPlayer.dex[i] += csInGamePlayerData.classPlayer.headdex[i];
                csInGamePlayerData.classPlayer.critical[i] += csInGamePlayerData.classPlayer.headcritical[i];
                csInGamePlayerData.classPlayer.character_gold_bonus[i] += csInGamePlayerData.classPlayer.headbonusgold[i];
                csInGamePlayerData.classPlayer.character_score_bonus[i] += csInGamePlayerData.classPlayer.headbonusscore[i];

                //몸체 -> 능력치 [0] 추가
                csInGamePlayerData.classPlayer.att[i] += csInGamePlayerData.classPlayer.bodyattack[i];
                // Body stats are added to the slot totals.
                csInGamePlayerData.classPlayer.hp[i] += csInGamePlayerData.classPlayer.bodyhp[i];
                csInGamePlayerData.classPlayer.dex[i] += csInGamePlayerData.classPlayer.bodydex[i];
                csInGamePlayerData.classPlayer.critical[i] += csInGamePlayerData.classPlayer.bodycritical[i];
                csInGamePlayerData.classPlayer.character_gold_bonus[i] += csInGamePlayerData.classPlayer.bodybonusgold[i];
                csInGamePlayerData.classPlayer.character_score_bonus[i] += csInGamePlayerData.classPlayer.bodybonusscore[i];

                //팔보호구 -> 능력치 [0] 추가
                csInGamePlayerData.classPlayer.att[i] += csInGamePlayerData.classPlayer.armsattack[i];
                // Arms stats are added to the slot totals.
                csInGamePlayerData.classPlayer.hp[i] += csInGamePlayerData.classPlayer.armshp[i];
                csInGamePlayerData.classPlayer.dex[i] += csInGamePlayerData.classPlayer.armsdex[i];
                csInGamePlayerData.classPlayer.critical[i] += csInGamePlayerData.classPlayer.armscritical[i];
                csInGamePlayerData.classPlayer.character_gold_bonus[i] += csInGamePlayerData.classPlayer.armsbonusgold[i];
                csInGamePlayerData.classPlayer.character_score_bonus[i] += csInGamePlayerData.classPlayer.armsbonusscore[i];

                //다리보호구 -> 능력치 [0] 추가
                csInGamePlayerData.classPlayer.att[i] += csInGamePlayerData.classPlayer.legsattack[i];
                // Legs stats are added to the slot totals.
                csInGamePlayerData.classPlayer.hp[i] += csInGamePlayerData.classPlayer.legshp[i];
                csInGamePlayerData.classPlayer.dex[i] += csInGamePlayerData.classPlayer.legsdex[i];
                csInGamePlayerData.classPlayer.critical[i] += csInGamePlayerData.classPlayer.legscritical[i];
                csInGamePlayerData.classPlayer.character_gold_bonus[i] += csInGamePlayerData.classPlayer.legsbonusgold[i];
                csInGamePlayerData.classPlayer.character_score_bonus[i] += csInGamePlayerData.classPlayer.legsbonusscore[i];

                //스킬 카드 -> 능력치 [0] 추가
                csInGamePlayerData.classPlayer.att[i] += csInGamePlayerData.classPlayer.cardattack;
                // The card adds only to attack, HP, quick and critical.
                csInGamePlayerData.classPlayer.hp[i] += csInGamePlayerData.classPlayer.cardhp;
                csInGamePlayerData.classPlayer.dex[i] += csInGamePlayerData.classPlayer.carddex;
                csInGamePlayerData.classPlayer.critical[i] += csInGamePlayerData.classPlayer.cardcritical;

                //펫 스킬 -> 능력치 [0] 추가
                csInGamePlayerData.classPlayer.att[i] += csInGamePlayerData.classPlayer.petattack;
                // The pet adds to all six totals. After this, the speed, delay, max HP and
                // base-attack snapshot lines run for the slot.
                csInGamePlayerData.classPlayer.hp[i] += csInGamePlayerData.classPlayer.pethp;
                csInGamePlayerData.classPlayer.dex[i] += csInGamePlayerData.classPlayer.petdex;
                csInGamePlayerData.classPlayer.critical[i] += csInGamePlayerData.classPlayer.petcritical;
                csInGamePlayerData.classPlayer.character_gold_bonus[i] += csInGamePlayerData.classPlayer.petbonusgold;
                csInGamePlayerData.classPlayer.character_score_bonus[i] += csInGamePlayerData.classPlayer.petbonusscore;

                //부무기[0] -> 주무기 [0] 추가
                csInGamePlayerData.classPlayer.gunattack[i] += csInGamePlayerData.classPlayer.weaponattack[i];

                //공격 속도 계산
                csInGamePlayerData.classPlayer.att_speed[i] = csInGamePlayerData.classPlayer.att_speed[i] * 0.1f + csInGamePlayerData.classPlayer.dex[i] * 0.01f;

                //발사 텀
                csInGamePlayerData.classPlayer.att_delay[i] = 60f / (csInGamePlayerData.classPlayer.att_speed[i] * 100f);


                //max체력 설정
                csInGamePlayerData.classPlayer.maxhp[i] = csInGamePlayerData.classPlayer.hp[i];

                //기본공격력 설정
                csInGamePlayerData.classPlayer.att_back[i] = csInGamePlayerData.classPlayer.att[i];



            }

            // Ability bonuses apply only in the GameLoad scene, and only to the currentChar and
            // relayChar slots. They run after each slot's maxhp and att_back were first set. If
            // both indexes point to the same slot, its bonuses are applied twice.
            if (Application.loadedLevelName.Equals("GameLoad") == true)
            {
                // The weapon's first ability on the current character. Id 2 raises HP by 30% and
                // resets maxhp, so 1000 becomes 1300. Id 3 raises critical by 5%. Id 4 raises
                // attack by 10%. Id 5 sets bossbonusattack to 20% of attack. Ids 0 to 4 clear the
                // boss bonus. Any other id changes nothing.
                switch (csInGamePlayerData.classPlayer.sa1[csInGamePlayerData.classPlayer.currentChar])
                {

                    case 0: // 없음
                        csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar] = 0;
                        break;
                    case 1: // 공속
                        csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar] = 0;
                        break;
                    case 2: // HP
                        csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar] = 0;
                        csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] * 0.3f;
                        csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar];
                        break;
                    case 3: // 치명타
                        csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar] = 0;
                        csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] * 0.05f;
                        break;
                    case 4: // 공격력(+10% 증가)
                        csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar] = 0;
                        csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] * 0.1f;
                        break;
                    case 5: // 얼티밋 스킬(x2) 데미지 x2
                        csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] * 0.2f;
                        break;
                }
                // The second ability works on the values the first one left, so two id-4 abilities
                // turn attack 100 into 110 and then 121. This switch never clears bossbonusattack,
                // and an id-5 here uses the attack already boosted, so sa1=4 with sa2=5 gives 110
                // attack and a boss bonus of 22.
                switch (csInGamePlayerData.classPlayer.sa2[csInGamePlayerData.classPlayer.currentChar])
                {
                    case 0: // 없음
                        break;
                    case 1: // 공속
                        break;
                    case 2: // HP
                        csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] * 0.3f;
                        csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar];
                        break;
                    case 3: // 치명타
                        csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] * 0.05f;
                        break;
                    case 4: // 공격력(+10% 증가)
                        csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] * 0.1f;
                        break;
                    case 5: // 얼티밋 스킬(x2) 데미지 x2
                        csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] * 0.2f;
                        break;
                }
                switch (csInGamePlayerData.classPlayer.sa3[csInGamePlayerData.classPlayer.currentChar])
                {
                    case 0:
                        // 없는 경우
                        break;
                    case 21:
                        break;
                    case 22:
                        break;
                    case 23:
                        break;
                    case 24:
                        break;
                }
                switch (csInGamePlayerData.classPlayer.sa4[csInGamePlayerData.classPlayer.currentChar])
                {
                    case 0:
                        // 없는 경우
                        break;
                    case 21:
                        break;
                    case 22:
                        break;
                    case 23:
                        break;
                    case 24:
                        break;
                }



                // relaychar
                switch (csInGamePlayerData.classPlayer.sa1[csInGamePlayerData.classPlayer.relayChar])
                {

                    // The relay character gets the same first-ability rules as the current
                    // character, with the same 30%, 5%, 10% and 20% figures.
                    case 0: // 없음
                        csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.relayChar] = 0;
                        break;
                    case 1: // 공속
                        csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.relayChar] = 0;
                        break;
                    case 2: // HP
                        csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.relayChar] = 0;
                        csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.relayChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.relayChar] + csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.relayChar] * 0.3f;
                        csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.relayChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.relayChar];
                        break;
                    case 3: // 치명타
                        csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.relayChar] = 0;
                        csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.relayChar] = csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.relayChar] + csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.relayChar] * 0.05f;
                        break;
                    case 4: // 공격력(+10% 증가)
                        csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.relayChar] = 0;
                        csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.relayChar] = csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.relayChar] + csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.relayChar] * 0.1f;
                        break;
                    case 5: // 얼티밋 스킬(x2) 데미지 x2
                        csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.relayChar] = csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.relayChar] * 0.2f;
                        break;
                }
                // The second ability of the relay character builds on the results of its first
                // ability, just as it does for the current character.
                switch (csInGamePlayerData.classPlayer.sa2[csInGamePlayerData.classPlayer.relayChar])
                {
                    case 0: // 없음
                        break;
                    case 1: // 공속
                        break;
                    case 2: // HP
                        csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.relayChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.relayChar] + csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.relayChar] * 0.3f;
                        csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.relayChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.relayChar];
                        break;
                    case 3: // 치명타
                        csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.relayChar] = csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.relayChar] + csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.relayChar] * 0.05f;
                        break;
                    case 4: // 공격력(+10% 증가)
                        csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.relayChar] = csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.relayChar] + csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.relayChar] * 0.1f;
                        break;
                    case 5: // 얼티밋 스킬(x2) 데미지 x2
                        csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.relayChar] = csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.relayChar] * 0.2f;
                        break;
                }
            }

            // Re-snapshots maxhp and att_back after the ability bonuses, but only for slots 0 to
            // 2. Slot 3 keeps the att_back taken before any bonus, and its maxhp changes only
            // through the HP ability cases.
            for (int i = 0; i < 3; i++)
            {
                //max체력 설정
                csInGamePlayerData.classPlayer.maxhp[i] = csInGamePlayerData.classPlayer.hp[i];
                //기본공격력 설정
                csInGamePlayerData.classPlayer.att_back[i] = csInGamePlayerData.classPlayer.att[i];
            }

            // GetIsLoad reports true from here on.
            load = true;

            // Removes the loading text after all data has been written.
            csBlocknText.BlocknTextDelete();

            // seq advances only after a decrypted reply, on both the success and error-status
            // paths, so the next Work call builds a new request code.
            csGlobalData.globalData.seq += 1;
            Debug.Log("CharacterList2CS : " + csGlobalData.globalData.seq);
            // The key for the next exchange uses the server's request code around temp. Substring
            // throws if that code is shorter than six characters.
            csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);

            // Both objects are looked up on every success, even when partLoad is false and the
            // results go unused.
            GameObject pb = GameObject.Find("PartsPopup");
            GameObject psm = GameObject.Find("PartSettingManager");
            // The part-type handshake runs once for each request that set partLoad, because the
            // flag is cleared here.
            if (partLoad == true)
            {
                string str_type = null;
                partLoad = false;
                if (psm != null)
                {
                    // The part-setting manager's current type is the default.
                    partSettingManager = psm.GetComponent<PartSettingManager>();
                    str_type = partSettingManager.type;
                    // When the parts-book popup is also open, its partType wins and is written
                    // back into the part-setting manager.
                    if (pb != null)
                    {
                        PartsBookManager pbMgr = pb.GetComponent<PartsBookManager>();
                        str_type = pbMgr.partType;
                        partSettingManager.type = str_type;
                    }

                    // Logs the chosen type next to the manager's stored type so the two can be
                    // compared.
                    Debug.Log("str_type : " + str_type + "," + partSettingManager.type);
                }
                else if (pb != null)
                {
                    // With only the parts book open, its oneTimeCheck is set instead of a type
                    // being passed along.
                    PartsBookManager pbMgr = pb.GetComponent<PartsBookManager>();
                    if (pbMgr != null)
                    {
                        pbMgr.oneTimeCheck = true;
                    }
                }
            }
        }
        else
        {
            // An error status from the server removes the loading text and leaves load unchanged.
            csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            // Shows a fixed message with a quit button.
            csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);

            // As on success, seq advances and the next reply key is built from the server's
            // request code, so a later request does not reuse the same code.
            csGlobalData.globalData.seq += 1;
            csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);
        }




    }


}
