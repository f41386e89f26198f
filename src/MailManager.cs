/*
 * Builds the mailbox list. MyMail holds one MailClass per post, and Init sizes every per-mail
 * array to that count. ShowMail then spawns a Mail prefab per entry under the grid, fills it and
 * repositions the grid. Each spawned row is named with its postnum. UIRecieveButton reads that
 * name from its parent, starts the receive coroutine and destroys the row. Init must run after
 * MyMail is filled and before ShowMail, because ShowMail indexes every array by mail position.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One post as shown in the mailbox. ShowMail reads every field except itemtype.
/// </summary>
public class MailClass
{
    public string postnum;      // 우편 순번
    public string friendid;     // 보낸이의 계정 이름
    public string itemtype;     // 아이템 종류
    public string itemcode;     // 아이템 코드
    public int itemcount;       // 아이템의 개수
    public int itemremainday;   // 아이템의 남은 기간
    public string postcomment;     // 우편의 내용
}

public class MailManager : MonoBehaviour {

    CsInGamePlayerData csInGamePlayerData;
    /// <summary>
    /// Not filled in this class. Its order sets the index used by every per-mail array below.
    /// </summary>
    public List<MailClass> MyMail = new List<MailClass>();

    // 우편의 프리팹들
    public GameObject[] mail;                   // 우편의 카운트 만큼 만들어지는 프리팹
    /// <summary>
    /// Parent for the spawned rows. Its UIGrid is repositioned once, after all rows are built.
    /// </summary>
    public GameObject clipUIGrid;               // 우편의 정렬 위치
    public GameObject noMailLabel;              // 우편이 없는 겨우 표시되는 라벨

    /// <summary>
    /// Per-mail lookups into each spawned prefab. Init replaces whatever the inspector assigned,
    /// and ShowMail fills them.
    /// </summary>
    public UILabel[] toMeName;                  // 우편을 보낸이의 계정 이름 표시
    public UILabel[] textContent;               // 우편의 내용 표시

    public GameObject[] appendingGarnet;        // 가넷의 비쥬얼
    public GameObject[] appendingGold;          // 골드의 비쥬얼
    public GameObject[] appendingCube;          // 큐브의 비쥬얼
    /// <summary>
    /// One array per item code. Each entry is that mail's child of the same name, and the matching
    /// Count array below holds its AmountLabel.
    /// </summary>
    public GameObject[] DA000;                  // 아이템 코드에 따른 비쥬얼의 표시 (아래로 이어진다)
    public GameObject[] DB000;
    public GameObject[] DC000;
    public GameObject[] DD000;
    public GameObject[] DE000;
    public GameObject[] DF000;
    public GameObject[] DG000;
    public GameObject[] DG100;
   
    public UILabel[] appendingGarnetCount;      // 가넷의 개수 표시
    public UILabel[] appendingGoldCount;        // 골드의 개수 표시
    public UILabel[] appendingCubeCount;        // 큐브의 개수 표시
    public UILabel[] DA000Count;                // 아이템 코드에 따른 아이템의 개수 표시 (아래로 이어진다)
    public UILabel[] DB000Count;
    public UILabel[] DC000Count;
    public UILabel[] DD000Count;
    public UILabel[] DE000Count;
    public UILabel[] DF000Count;
    public UILabel[] DG000Count;
    public UILabel[] DG100Count;

    public UILabel[] remainday;                 // 우편의 남은 기간 표시
    public UILabel[] comment;                     // 보낸이의 코멘트 표시

    public UILabel[] _7day;                     // 고정적으로 보이는 라벨들 7일, 붙이기, 보낸이:, 받기
    public UILabel[] _add;
    public UILabel[] _dear;
    public UILabel[] _get;

    /// <summary>
    /// Screen labels la[0] to la[4], written by TextSet.
    /// </summary>
    public UILabel[] la;

    void Start () {
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        //7.19.13 : 씬 이동시 이전 씬을 참고하기 위해
        csInGamePlayerData.classPlayer.prevscenenum = csInGamePlayerData.classPlayer.currentscenenum;
        // Saved before the overwrite so the previous scene number survives. 7 is this screen's
        // number.
        csInGamePlayerData.classPlayer.currentscenenum = 7;
        // Nothing in this class shows this label again.
        noMailLabel.SetActive(false);

        TextSet();
    }

    void TextSet()
    {
        la[0].text = "全部接收";
        la[1].text = "大厅";
        la[2].text = "关闭";
        la[3].text = "没有收到的邮件.";
        la[4].text = "收到邮件后可保管最多7日，50封。";
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Replaces every per-mail array with a new one of MyMail.Count null entries. With MyMail
    /// empty, all arrays have length 0, and ShowMail only repositions the grid.
    /// </summary>
    public void Init()
    {
        mail = new GameObject[MyMail.Count];
        toMeName = new UILabel[MyMail.Count];
        textContent = new UILabel[MyMail.Count];
        // 아이템 별 비쥬얼 표시 
        appendingGarnet = new GameObject[MyMail.Count];
        appendingGold = new GameObject[MyMail.Count];
        appendingCube = new GameObject[MyMail.Count];
        DA000 = new GameObject[MyMail.Count];
        DB000 = new GameObject[MyMail.Count];
        DC000 = new GameObject[MyMail.Count];
        DD000 = new GameObject[MyMail.Count];
        DE000 = new GameObject[MyMail.Count];
        DF000 = new GameObject[MyMail.Count];
        DG000 = new GameObject[MyMail.Count];
        DG100 = new GameObject[MyMail.Count];
        // 아이템 별 개수 표시
        appendingGarnetCount = new UILabel[MyMail.Count];
        appendingGoldCount = new UILabel[MyMail.Count];
        appendingCubeCount = new UILabel[MyMail.Count];
        DA000Count = new UILabel[MyMail.Count];
        DB000Count = new UILabel[MyMail.Count];
        DC000Count = new UILabel[MyMail.Count];
        DD000Count = new UILabel[MyMail.Count];
        DE000Count = new UILabel[MyMail.Count];
        DF000Count = new UILabel[MyMail.Count];
        DG000Count = new UILabel[MyMail.Count];
        DG100Count = new UILabel[MyMail.Count];

        remainday = new UILabel[MyMail.Count];
        comment = new UILabel[MyMail.Count];
        // 고정 라벨들
        _7day = new UILabel[MyMail.Count];
        _add = new UILabel[MyMail.Count];
        _dear = new UILabel[MyMail.Count];
        _get = new UILabel[MyMail.Count];
    }

    public void ShowMail()
    {
        // Index i ties MyMail[i] to slot i of every array, so the arrays must be at least
        // MyMail.Count long, as Init makes them.
        for(int i=0; i<MyMail.Count; i++)
        {
            // 해당 카운트만큼 우편의 생성
            if (mail[i] != null)
                Destroy(mail[i]);
            // A row already stored at this index is destroyed first, so repeated ShowMail calls on
            // the same arrays do not stack rows. Right after Init every slot is null and the check
            // does nothing.
            mail[i] = Instantiate(Resources.Load("Prefabs/Lobby/Mail"), Vector3.zero, Quaternion.identity) as GameObject;
            // The object name carries the post number that the receive button later reads to know
            // which post to claim.
            mail[i].name = MyMail[i].postnum;
            // Setting the parent keeps world scale, so the local scale is reset to 1 to fit the
            // grid.
            mail[i].transform.parent = clipUIGrid.transform;
            mail[i].transform.localScale = new Vector3(1, 1, 1);

            // 보낸이
            toMeName[i] = mail[i].transform.FindChild("Name").GetComponent<UILabel>();
            toMeName[i].text = MyMail[i].friendid;

            // 아이템 별 비쥬얼 표시
            appendingGarnet[i] = mail[i].transform.FindChild("Garnet").gameObject;
            // Children are looked up by fixed names. The Mail prefab must contain Garnet, Gold,
            // Cube and one child per D code, each with an AmountLabel child, or FindChild returns
            // null.
            appendingGold[i] = mail[i].transform.FindChild("Gold").gameObject;
            appendingCube[i] = mail[i].transform.FindChild("Cube").gameObject;
            DA000[i] = mail[i].transform.FindChild("DA000").gameObject;
            DB000[i] = mail[i].transform.FindChild("DB000").gameObject;
            DC000[i] = mail[i].transform.FindChild("DC000").gameObject;
            DD000[i] = mail[i].transform.FindChild("DD000").gameObject;
            DE000[i] = mail[i].transform.FindChild("DE000").gameObject;
            DF000[i] = mail[i].transform.FindChild("DF000").gameObject;
            DG000[i] = mail[i].transform.FindChild("DG000").gameObject;
            DG100[i] = mail[i].transform.FindChild("DG100").gameObject;

            // 아이템 별 개수 표시
            appendingGarnetCount[i] = mail[i].transform.FindChild("Garnet/AmountLabel").GetComponent<UILabel>();
            appendingGoldCount[i] = mail[i].transform.FindChild("Gold/AmountLabel").GetComponent<UILabel>();
            appendingCubeCount[i] = mail[i].transform.FindChild("Cube/AmountLabel").GetComponent<UILabel>();
            DA000Count[i] = mail[i].transform.FindChild("DA000/AmountLabel").GetComponent<UILabel>();
            DB000Count[i] = mail[i].transform.FindChild("DB000/AmountLabel").GetComponent<UILabel>();
            DC000Count[i] = mail[i].transform.FindChild("DC000/AmountLabel").GetComponent<UILabel>();
            DD000Count[i] = mail[i].transform.FindChild("DD000/AmountLabel").GetComponent<UILabel>();
            DE000Count[i] = mail[i].transform.FindChild("DE000/AmountLabel").GetComponent<UILabel>();
            DF000Count[i] = mail[i].transform.FindChild("DF000/AmountLabel").GetComponent<UILabel>();
            DG000Count[i] = mail[i].transform.FindChild("DG000/AmountLabel").GetComponent<UILabel>();
            DG100Count[i] = mail[i].transform.FindChild("DG100/AmountLabel").GetComponent<UILabel>();

            // 고정된 라벨들
            _7day[i] = mail[i].transform.FindChild("7").GetComponent<UILabel>();
            // The 7, add, Dear and RecieveButton/get labels get their text after the item block.
            _add[i] = mail[i].transform.FindChild("add").GetComponent<UILabel>();
            _dear[i] = mail[i].transform.FindChild("Dear").GetComponent<UILabel>();
            _get[i] = mail[i].transform.FindChild("RecieveButton/get").GetComponent<UILabel>();

            // 우편의 내용
            comment[i] = mail[i].transform.FindChild("Text").GetComponent<UILabel>();

            // 아이템 코드에 따른 비쥬얼들 끄기
            appendingGarnet[i].SetActive(false);
            // All item visuals start hidden, so at most the one matching itemcode is shown below.
            appendingGold[i].SetActive(false);
            appendingCube[i].SetActive(false);
            DA000[i].SetActive(false);
            DB000[i].SetActive(false);
            DC000[i].SetActive(false);
            DD000[i].SetActive(false);
            DE000[i].SetActive(false);
            DF000[i].SetActive(false);
            DG000[i].SetActive(false);
            DG100[i].SetActive(false);

            // 우편의 아이템의 개수가 0이 아닐때
            if (MyMail[i].itemcount > 0)
            {
                // 아이템 코드에 따른 비쥬얼 표시
                switch (MyMail[i].itemcode)
                {
                    // Z codes map to currency visuals: ZA000 to Garnet, ZB000 to Gold, ZC000 to
                    // Cube. D codes map to the child of the same name. An unknown code shows no
                    // item but keeps the receive button. N0 adds group separators with no
                    // decimals, so 12500 shows as 12,500 under a comma-grouping culture.
                    case "ZA000":
                        appendingGarnet[i].SetActive(true);
                        appendingGarnetCount[i].text = MyMail[i].itemcount.ToString("N0");
                        break;
                    case "ZB000":
                        appendingGold[i].SetActive(true);
                        appendingGoldCount[i].text = MyMail[i].itemcount.ToString("N0");
                        break;
                    case "ZC000":
                        appendingCube[i].SetActive(true);
                        appendingCubeCount[i].text = MyMail[i].itemcount.ToString("N0");
                        break;
                    case "DA000":
                        DA000[i].SetActive(true);
                        DA000Count[i].text = MyMail[i].itemcount.ToString("N0");
                        break;
                    case "DB000":
                        DB000[i].SetActive(true);
                        DB000Count[i].text = MyMail[i].itemcount.ToString("N0");
                        break;
                    case "DC000":
                        DC000[i].SetActive(true);
                        DC000Count[i].text = MyMail[i].itemcount.ToString("N0");
                        break;
                    case "DD000":
                        DD000[i].SetActive(true);
                        DD000Count[i].text = MyMail[i].itemcount.ToString("N0");
                        break;
                    case "DE000":
                        DE000[i].SetActive(true);
                        DE000Count[i].text = MyMail[i].itemcount.ToString("N0");
                        break;
                    case "DF000":
                        DF000[i].SetActive(true);
                        DF000Count[i].text = MyMail[i].itemcount.ToString("N0");
                        break;
                    case "DG000":
                        DG000[i].SetActive(true);
                        DG000Count[i].text = MyMail[i].itemcount.ToString("N0");
                        break;
                    case "DG100":
                        DG100[i].SetActive(true);
                        DG100Count[i].text = MyMail[i].itemcount.ToString("N0");
                        break;
                }
            }
            else
            {
                // 아이템이 없을시 수신담기 버튼 비활성화
                mail[i].transform.FindChild("RecieveButton").gameObject.SetActive(false);
            }
            
            // 고정 라벨들
            _7day[i].text = "7日";
            // The content label below takes only the first character of postcomment, or nothing
            // when it is null or empty, followed by a fixed message. For example, "Hi" contributes
            // "H".
            _add[i].text = "附加";
            _get[i].text = "接收";
            _dear[i].text = "发件人";
            // 우편의 내용
            comment[i].text = (string.IsNullOrEmpty(MyMail[i].postcomment) ? "" : MyMail[i].postcomment.Substring(0, 1)) + "第一个签到礼品到了!";
            // 남은 기간
            remainday[i] = mail[i].transform.FindChild("Date").GetComponent<UILabel>();
            // Shows the days left followed by " /", so 5 gives "5 /".
            remainday[i].text = MyMail[i].itemremainday.ToString() + " /";
        }
        // 그리드 재정렬
        clipUIGrid.GetComponent<UIGrid>().Reposition();
    }

    
    
}
