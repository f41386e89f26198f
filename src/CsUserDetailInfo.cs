/*
 * Fetches another player's detailed profile from the server and loads it into the in-game player
 * data. Work builds a REQ_UserDetailInfo, serializes it to JSON with JsonFx, encrypts it with the
 * uk value and posts it as the form field data. When the reply has no transport error, Work hands
 * the body to Parser. Parser decrypts the reply with a key derived from the shared
 * globalData.requestcode, so Work must set that code before Parser runs. Parser then advances
 * globalData.seq and rebuilds sk for the next request.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using JsonFx;
using SimpleJSON;

/// <summary>
/// JsonFx writes these public fields into the request JSON under their own names, so renaming a
/// field changes the key the server receives.
/// </summary>
public class REQ_UserDetailInfo
{
    public string clientStatus;     //클라이언트 상태 값 ("클라이언트 기능 정해진 값")
    public string requestDate;      //요청 시간
    public string requestCode;      //본인 식별 시리얼 값

    public long userId;             //로그인한 유저
    public long viewId;             // 조회할 유저 상세 내역
}

/// <summary>
/// 유저의 정보 패킷을 서버에 보내서 보내져온 값을 파싱하는 클래스
/// </summary>
public class UserDetailInfo : MonoBehaviour
{
    //관련 스크립트
    private CsBlocknText          csBlocknText = null;
    private MainManager           mainManager = null;
    private CsInGamePlayerData    csInGamePlayerData = null;
    private CsGlobalData          csGlobalData = null;

    /// <summary>
    /// Becomes true only after a successful parse, and GetIsLoad reports it to callers that poll
    /// for completion. Start resets it, and nothing here clears it between calls.
    /// </summary>
    private bool                  load = false;             

    private string                serverStatus;             //서버와 통신 후 서버의 응답 상태 값"기능별로 다르게 나온다"
    private string                serverRequestCode;        //서버에서 생성한 요청 식별자
    private long                  ReqUserID;

    // Use this for initialization
    void Start()
    {
        // GameObject.Find looks objects up by name, so objects named Crayg, LobbyMainManager and
        // GlobalData must be active in the scene when Start runs.
        csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
        mainManager = GameObject.Find("LobbyMainManager").GetComponent<MainManager>();
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
        
        load = false;
    }

    // 로드 완료 체크
    public bool GetIsLoad()
    {
        return load;
    }

    // 서버에서 값을 불러 오는 루틴이다.
	//Json방식으로 유저 정보 요청을 서버에게 보낸다.
    //응답시 서버에게 받은 값으로 정보 업데이트를 해준다.
	public IEnumerator Work(long _uerId)
    {
        // Shows the blocking message first; both the transport error branch and both Parser
        // branches remove it again with BlocknTextDelete.
        csBlocknText.BlocknText("正在读取用户信息中。", true);
        // 특정 서버로 통신 했으면 체크 값을 올려준다.
        csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");

        // The request code is seq padded to five digits and appended to acountKey. With acountKey
        // K1234567 and seq 42 it is K123456700042, the same value stored in globalData.requestcode
        // just above for Parser to use.
        REQ_UserDetailInfo req = new REQ_UserDetailInfo
        {
            // 어떤 기능인지 정해진 값 
            clientStatus = "AFC0000",
            requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss"),
            requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000"),
            userId = csGlobalData.globalData.UserId,          // 나의 정보
            viewId = _uerId,                     
        };

        // json 형식으로 보내줄거에요~
        var output = new System.Text.StringBuilder();
        JsonFx.JsonWriterSettings setting = new JsonFx.JsonWriterSettings();
        JsonFx.JsonWriter write = new JsonFx.JsonWriter(output, setting);
        // The writer puts every public field of req into output, and the next step reads that text
        // back through write.TextWriter.
        write.Write(req);

        string message = write.TextWriter.ToString();
        csGlobalData.globalData.uk = DefineString.UK_KEY;
        // The request body is always encrypted with uk, which is reset from DefineString.UK_KEY
        // before each send; sk is used only for the reply.
        string data = AESHelper.encrypt(message, csGlobalData.globalData.uk);

        WWWForm form = new WWWForm();
        form.AddField("data", data);
        System.Text.StringBuilder csBuidler = new System.Text.StringBuilder();
        csBuidler.Append(DefineString.URL_SERVER);
        csBuidler.Append("User/UserDetailInfo");
        string http = csBuidler.ToString();
        // WWW starts the POST at once, and yielding it suspends the coroutine until the download
        // finishes.
        WWW www = new WWW(http, form);
        yield return www;


        while (!www.isDone)
        {
            yield return www;
        }

        if (www.isDone)
        {
            // A null error only means the transport succeeded; the server's own status is checked
            // in Parser after decryption. On a transport error the block is lifted and a popup
            // that quits the game is shown.
            if (www.error == null)
            {
                var userDetailInfo = www.data;
                Parser(userDetailInfo);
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
        // The reply key is the first six characters of requestcode, then REPLY_SALT, then the last
        // six characters. For K123456700042 that is K12345, the salt, then 700042. requestcode
        // must be at least six characters long or Substring throws.
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);
        string decrypttest = AESHelper.decrypt(ciphertext, csGlobalData.globalData.sk);

        JSONNode _json = SimpleJSON.JSON.Parse(decrypttest);
        // The reply must contain serverStatus, because Equals is called on it directly below.
        serverStatus = _json["serverStatus"];
        serverRequestCode = _json["requestCode"];
        
        if (serverStatus.Equals("AFS0000"))
        {
            // 게임 내로 값 저장
            csInGamePlayerData.classUserInfo.userid = csGlobalData.globalData.UserId;             // 유저 ID
            csInGamePlayerData.classUserInfo.username = _json["userName"];                        // 유저 이름
            csInGamePlayerData.classUserInfo.chaCode = _json["chaCode"];                          // 유저 케릭터 Code
            csInGamePlayerData.classUserInfo.userlevel = _json["chaLevel"].AsInt;                 // 유저 레벨
            csInGamePlayerData.classUserInfo.userscore = _json["gameScore"].AsInt;                // 유저 점수

            // 장착된 파츠 리스트
            csInGamePlayerData.classUserInfo.classUserPartInfo.Clear();

            // Refills the equipped part list after the Clear above. Entries with an empty partType
            // or a partLevel that reads as 0 are skipped, so the list can end up shorter than
            // parts.
            for (int i = 0; i < _json["parts"].Count; ++i)
            {
                if (string.IsNullOrEmpty(_json["parts"][i]["partType"])) { continue; }
                if (_json["parts"][i]["partLevel"].AsInt == 0) { continue; }
                ClassUserPartInfo userPartInfo = new ClassUserPartInfo();
                userPartInfo.parttype = _json["parts"][i]["partType"];                     // 장착부위
                userPartInfo.partcode = _json["parts"][i]["partCode"];                     // 장착된 파츠 코드값
                userPartInfo.partlevel = _json["parts"][i]["partLevel"].AsInt;             // 파츠 레벨

                csInGamePlayerData.classUserInfo.classUserPartInfo.Add(userPartInfo);
            }

            // 스테이터스 재계산
            csInGamePlayerData.StatsCalculationUserInfo();

            // Set only after the part list is rebuilt and the stats are recalculated, so a caller
            // polling GetIsLoad sees complete data.
            load = true;
            
            // 메인에 표시            
            mainManager.UserProfile();
           // 블락 해제
            csBlocknText.BlocknTextDelete();
        }

        else
        {
            // Any status other than AFS0000 lifts the block and shows a popup that quits the game;
            // load keeps its previous value.
            csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);
        }
        //재생성 해준다.
        csGlobalData.globalData.seq++;
        // This runs on both branches. Advancing seq gives the next Work a new request code. sk is
        // rebuilt from the server's requestCode with temp in the middle, using the same
        // six-and-six slicing as the reply key.
        csGlobalData.globalData.sk = (serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6));
    }
}
