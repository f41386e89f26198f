/*
 * Sends a friend-invite request for one friend ID and applies the server's reply. Work builds the
 * request, serializes it to JSON, encrypts it with the shared key and posts it as the form field
 * "data". On a network error it clears the blocking overlay and shows an error popup. Parser
 * decrypts the reply with a key derived from the request code that Work stored in globalData,
 * updates the player's points and invite list on success, then advances seq and rotates sk. Work
 * must run before Parser, and no other request may start until Parser finishes, because both read
 * and write the shared requestcode.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using JsonFx.Json;
using SimpleJSON;
using System;
using System.IO;

public class FriendInvite : MonoBehaviour
{
    private CsInGamePlayerData csInGamePlayerData;
    private CsGlobalData csGlobalData;
    /// <summary>
    /// Becomes true only when the server reports AHS0000. Other statuses and network errors leave
    /// it false, so callers polling GetIsLoad see completion only for a successful invite.
    /// </summary>
    private bool load;
    private string serverStatus;
    private string serverRequestCode;
    private GameObject m_obReciveTarget;

    /// <summary>
    /// Holds the ID passed to Work, because Parser receives only the reply text and needs the ID to
    /// add it to listInvitesID after a successful invite.
    /// </summary>
    private string friendID;
    // Use this for initialization

    void Start()
    {
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
        // Receiver of the OnIviteComplete message; Parser looks it up again if it is null by then.
        m_obReciveTarget = GameObject.Find( "FriendManager" );
        load = false;
    }

    void Update()
    {

    }

    public bool GetIsLoad()
    {
        return load;
    }

    public IEnumerator Work( string _strID )
    {
        // The request code is the account key followed by seq padded to at least five digits; for
        // example, key "ABCD12" with seq 42 gives "ABCD1200042". Parser later slices this stored
        // copy to build the reply key, so it must be set before the request goes out.
        csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");

        REQ_FriendInvite req = new REQ_FriendInvite
        {
            clientStatus = "AHC0000",
            requestDate = DateTime.Now.ToString("yyyyMMddHHmmss"),
            requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000"),
            userId = csGlobalData.globalData.UserId,
            friendId = _strID,
        };

        friendID = _strID;
        StringBuilder output = new StringBuilder();
        JsonWriterSettings setting = new JsonWriterSettings();
        JsonWriter write = new JsonWriter(output, setting);

        // write class member variable to write as Json
        write.Write(req);
        string inputData = write.TextWriter.ToString();

        // Outgoing requests are always encrypted with the fixed UK_KEY; only replies use the key
        // derived from the request code.
        csGlobalData.globalData.uk = DefineString.UK_KEY;
        // encryption
        string data = AESHelper.encrypt( inputData, csGlobalData.globalData.uk );

        // send request
        WWWForm form = new WWWForm();
        form.AddField("data", data);

        StringBuilder sb = new StringBuilder();
        sb.Append(DefineString.URL_SERVER);
        sb.Append("Friend/FriendInvite");
        string http = sb.ToString();

        WWW www = new WWW(http, form);

        // delay request until process
        yield return www;

        while (!www.isDone)
        {
            yield return www;
        }

        // if process is complete
        if (www.isDone)
        {
            if (www.error == null)
            {
                string friendInvite = www.data;
                Parser(friendInvite);
            }
            else
            {
                Debug.Log("ERROR: " + www.error);
                // Network failures never reach Parser, so on this path seq is not incremented, sk
                // is not rotated and load stays false.
                GameObject.Find("Crayg").GetComponent<CsBlocknText>().BlocknTextDelete();

                    //appear pop-up for notice request error
                    CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
                    csTextPopup.Popup("服务器链接出错。", "CsPopupCloseButton", false);
            }
        }
    }
    
    // parsing receive message
    public void Parser(string jsonString)
    {
        string outputData = jsonString;
        // The reply key is the first six and last six characters of the request code around
        // REPLY_SALT. With "ABCD1200042" that is "ABCD12" + salt + "200042". Substring throws if
        // the request code is shorter than six characters.
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);;
        string dencReq = AESHelper.decrypt(outputData, csGlobalData.globalData.sk);

        JSONNode jsonParser = JSON.Parse(dencReq);

        // friend invite receive message that get variable what contains
        serverStatus = jsonParser["serverStatus"];// receive serverStatus
        serverRequestCode = jsonParser["requestCode"];// receive serverRequestCode

        CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
		CsBlocknText csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		// The overlay is removed for every status before the branches run.
		csBlocknText.BlocknTextDelete();
        
		// Only AHS0000 changes player data and sets load. AHS0001 to AHS0003 each map to their own
		// refusal popup, and any other status shows the connection-error popup.
		if (serverStatus.Equals("AHS0000"))
        {
            //go to record button pop-up
            csTextPopup.ActivePointNotification_Popup(jsonParser["pointType"], jsonParser["givePoint"]);

            //point reset according to server
            csInGamePlayerData.classPlayer.usermoneypoint = jsonParser["userMoneyPoint"].AsInt;
            // Balances are replaced with the server's totals, not adjusted locally.
            csInGamePlayerData.classPlayer.usergold = jsonParser["userGold"].AsInt;
            csInGamePlayerData.classPlayer.userplaypoint = jsonParser["userPlayPoint"].AsInt;
            csInGamePlayerData.classPlayer.useractivepoint = jsonParser["userActivePoint"].AsInt;
            csInGamePlayerData.classPlayer.useractivecount = jsonParser["userActiveCount"].AsInt;

            // add friendId that server received, in inviteIDs
            csInGamePlayerData.classPlayer.listInvitesID.Add( friendID );
            csInGamePlayerData.classPlayer.InviteCount++;

            // Unity's == treats a destroyed object as null, so this lookup also recovers when the
            // FriendManager object was replaced after Start.
            if( null == m_obReciveTarget)
            {
                m_obReciveTarget = GameObject.Find("FriendManager");
            }

            // DontRequireReceiver lets the call go through even if no component on FriendManager
            // implements OnIviteComplete.
            m_obReciveTarget.SendMessage( "OnIviteComplete", SendMessageOptions.DontRequireReceiver );

            // InviteEventType values 1 to 5 pick a milestone notice for 5, 10, 20, 30 and 40
            // invited friends, and 0 skips the extra popup. Values above 5 leave inviteNotice
            // empty, but the popup is still shown.
            int inviteType = jsonParser["InviteEventType"].AsInt;

            string inviteNotice = string.Empty; 
            if(inviteType > 0)
            {
                switch(inviteType)
                {
                    case 1:
                    inviteNotice = "祝贺邀请成功5名朋友! \n在持有金币中确认活动礼品。";
                    break;
                    case 2:
                    inviteNotice = "祝贺邀请成功10名朋友! \n在持有石榴石中确认活动礼品。";
                    break;
                    case 3:
                    inviteNotice = "祝贺邀请成功20名朋友! \n在持有金币中确认活动礼品。";
                    break;
                    case 4:
                    inviteNotice = "祝贺邀请成功30名朋友! \n在持有石榴石中确认活动礼品。";
                    break;
                    case 5:
                    inviteNotice = "祝贺邀请成功40名朋友! \n파츠설정>펫에서 초대 이벤트 선물을 확인해 보세요.";
                    break;
                }

                csTextPopup.Popup(inviteNotice, "CsPopupCloseButton", false);
            }
            load = true;
        }
        else if(serverStatus.Equals("AHS0001"))
        {
            csTextPopup.Popup("是已进入游戏的朋友。", "CsPopupCloseButton", false);
        }
        else if(serverStatus.Equals("AHS0002"))
        {
            csTextPopup.Popup("已超过1天邀请数。1天可邀请30次。", "CsPopupCloseButton", false);
        }
        else if(serverStatus.Equals("AHS0003"))
        {
            csTextPopup.Popup("已邀请过的朋友。 \n31日以后可以重新发送邀请信息。", "CsPopupCloseButton", false);
        }
        else
        {
            csTextPopup.Popup("服务器链接出错。", "CsPopupCloseButton", false);
        }

        // seq advances for every status that reaches Parser, so the next request code differs from
        // this one.
        csGlobalData.globalData.seq++;

        // change key value SK
        csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);;
    }
}
