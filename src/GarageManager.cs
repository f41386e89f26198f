/*
 * Drives the garage screen, where the player browses four robots placed in four fixed slots, sees
 * each one's labels and experience bar, and buys, selects or relays it. Start records the scene
 * change in the shared CsInGamePlayerData and hides the status widgets. It then spawns the robots,
 * shows the chosen one's labels, sets the buttons, and loads the pet and part card. The left and
 * right moves step selectingChar through 0–3, move the four spawned robots, and call CharacterText
 * and CharacterCon to refresh labels, bar and buttons. All selection and ownership state lives in
 * csInGamePlayerData.
 */
using UnityEngine;

/*
 * 어셈블리 리스트
 * 
 * 제어불가(건드리지 말것)
 * 
 * GlobalData : 인게임 데이터
 * 
 * */

 public class GarageManager : MonoBehaviour {

    // 게임내 정보에 관련된 변수들이다.
    CsInGamePlayerData csInGamePlayerData;
    
    // 캐릭터 스킬창 버튼
    public GameObject partSettingButton;
    /// <summary>
    /// Status widgets set by CharacterCon. The buy button and lock icon appear for an unowned
    /// robot. charSelected, relaySelected and relayDeactivate show whether the viewed robot is the
    /// current one or the relay one.
    /// </summary>
    public GameObject charBuyButton;
    public GameObject lockIcon;
    public GameObject charSelected;
    public GameObject relaySelected;
    public GameObject relayDeactivate;

    public GameObject info_GarageObject;
    /// <summary>
    /// Written only by CharacterCon, and only for an owned robot. charSelectPossible is true when
    /// the viewed robot is not the current one. relaySelectPossible is true only when it is neither
    /// the current robot nor already the relay robot.
    /// </summary>
    public bool charSelectPossible;
    public bool relaySelectPossible;

    // 캐릭터 이름, 레벨, 직업, 공격력, 방어력, 체력, 속도
    public GameObject eliasText;
    /// <summary>
    /// With eliasText, these are one label group per robot, in character-number order 0–3.
    /// CharacterText keeps only the group matching selectingChar active.
    /// </summary>
    public GameObject leiraText;
    public GameObject varnsText;
    public GameObject novaText;

    // 캐릭터의 경험치 표시창
    UISlider charExpFrame;

    // 최대 경험치 통과시 보여지는 프레임의 길이(가로)
    float minExpFrameWidth;

    /// <summary>
    /// Prefabs for robots 0–3, plus the spawned pet and card instances. PetLoad and CardLoad
    /// destroy a previous instance before spawning a new one.
    /// </summary>
    GameObject player0, player1, player2, player3, pet, card;
    /// <summary>
    /// Transforms of the spawned robots, indexed by character number rather than by slot. This lets
    /// the move methods put any robot in any of the four slots.
    /// </summary>
    Transform player0Obejct, player1Obejct, player2Obejct, player3Obejct;
    /// <summary>
    /// Unity names an instantiated copy after its prefab with "(Clone)" appended, so CharacterLoad
    /// can find the spawned robots by these names.
    /// </summary>
    string name0 = string.Empty, name1 = string.Empty, name2 = string.Empty, name3 = string.Empty;

    //20160816 선택 및 구매 버튼, 금액 
    public GameObject charselectButton;
    public GameObject relayselectButton;
    public GameObject cost;
    UILabel costLabel;

    //20160914
    public bool openStatus;

    /// <summary>
    /// Screen labels. TextSet writes la[0] to la[8], so the array needs at least nine entries.
    /// CharacterCon sets la[7] alpha to 0.5 when the relay choice is unavailable and back to 1
    /// otherwise.
    /// </summary>
    public UILabel[] la;

    void Start()
    {
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        // The previous scene number has to be saved before currentscenenum is overwritten with
        // this screen's number, 2.
        csInGamePlayerData.classPlayer.prevscenenum = csInGamePlayerData.classPlayer.currentscenenum;
        csInGamePlayerData.classPlayer.currentscenenum = 2;
        openStatus = true;


        // All status widgets start hidden. CharacterCon then turns on the ones that fit the viewed
        // robot.
        charBuyButton.SetActive(false);
        lockIcon.SetActive(false);
        charSelected.SetActive(false);
        relaySelected.SetActive(false);
        relayDeactivate.SetActive(false);

        la[7].alpha = 1;

        // CharacterLoad copies currentChar into selectingChar, which CharacterText and
        // CharacterCon both read, so it has to run first.
        CharacterLoad();
        CharacterText();
        CharacterCon();
        PetLoad();
        CardLoad();

        // One-shot flag: the info panel opens on this visit, and the flag is cleared so later
        // visits skip it.
        if(csInGamePlayerData.classPlayer.info_garage == true)
        {
            info_GarageObject.SetActive(true);
            csInGamePlayerData.classPlayer.info_garage = false;
        }

        TextSet();
    }

    void TextSet()
    {
        la[0].text = "查看特殊能力";
        la[1].text = "查看能力值";
        la[2].text = "机甲库";
        la[3].text = "大厅";
        la[4].text = "部件设置";
        la[5].text = "开始游戏";
        la[6].text = "选择机器人";
        la[7].text = "交替选择";
        la[8].text = "购买机器人";
    }

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Spawns all four robots around the current one. The current robot takes the front slot (x
    /// -0.1, z 7). The next numbers follow, wrapping past 3: the next at x 8 z 14, the one after at
    /// x -0.1 z 14, the last at x -8 z 14. For example, currentChar 2 puts 2 in front, 3 at x 8, 0
    /// behind and 1 at x -8. currentChar must be 0–3; otherwise nothing is spawned and the lookups
    /// below find no object.
    /// </summary>
    void CharacterLoad()
    {
        csInGamePlayerData.classPlayer.selectingChar = csInGamePlayerData.classPlayer.currentChar;
        player0 = Resources.Load("Prefabs/Lobby/elias") as GameObject;
        player1 = Resources.Load("Prefabs/Lobby/leira") as GameObject;
        player2 = Resources.Load("Prefabs/Lobby/varns") as GameObject;
        player3 = Resources.Load("Prefabs/Lobby/nova") as GameObject;

        name0 = "elias(Clone)";
        name1 = "leira(Clone)";
        name2 = "varns(Clone)";
        name3 = "nova(Clone)";

        if (csInGamePlayerData.classPlayer.currentChar == 0)
        {
            Instantiate(player0, new Vector3(-0.1f, -2.4f, 7f), Quaternion.identity);
            Instantiate(player1, new Vector3(8f, -2.4f, 14f), Quaternion.identity);
            Instantiate(player2, new Vector3(-0.1f, -2.4f, 14f), Quaternion.identity);
            Instantiate(player3, new Vector3(-8f, -2.4f, 14f), Quaternion.identity);
        }
        else if (csInGamePlayerData.classPlayer.currentChar == 1)
        {
            Instantiate(player1, new Vector3(-0.1f, -2.4f, 7f), Quaternion.identity);
            Instantiate(player2, new Vector3(8f, -2.4f, 14f), Quaternion.identity);
            Instantiate(player3, new Vector3(-0.1f, -2.4f, 14f), Quaternion.identity);
            Instantiate(player0, new Vector3(-8f, -2.4f, 14f), Quaternion.identity);
        }
        else if (csInGamePlayerData.classPlayer.currentChar == 2)
        {
            Instantiate(player2, new Vector3(-0.1f, -2.4f, 7f), Quaternion.identity);
            Instantiate(player3, new Vector3(8f, -2.4f, 14f), Quaternion.identity);
            Instantiate(player0, new Vector3(-0.1f, -2.4f, 14f), Quaternion.identity);
            Instantiate(player1, new Vector3(-8f, -2.4f, 14f), Quaternion.identity);
        }
        else if (csInGamePlayerData.classPlayer.currentChar == 3)
        {
            Instantiate(player3, new Vector3(-0.1f, -2.4f, 7f), Quaternion.identity);
            Instantiate(player0, new Vector3(8f, -2.4f, 14f), Quaternion.identity);
            Instantiate(player1, new Vector3(-0.1f, -2.4f, 14f), Quaternion.identity);
            Instantiate(player2, new Vector3(-8f, -2.4f, 14f), Quaternion.identity);
        }
        // Each lookup expects exactly one clone of that robot in the scene. With duplicates,
        // GameObject.Find returns just one of them.
        player0Obejct = GameObject.Find(name0).transform;
        player1Obejct = GameObject.Find(name1).transform;
        player2Obejct = GameObject.Find(name2).transform;
        player3Obejct = GameObject.Find(name3).transform;
    }

    /// <summary>
    /// Spawns the pet prefab named by classPlayer.pet from Prefabs/Lobby. An empty name skips the
    /// whole step and leaves any existing pet instance as it is.
    /// </summary>
    void PetLoad()
    {
        if (csInGamePlayerData.classPlayer.pet != string.Empty)
        {
            if (pet != null)
                Destroy(pet);

            pet = Instantiate(Resources.Load("Prefabs/Lobby/" + csInGamePlayerData.classPlayer.pet), new Vector3(0.6f, -0.75f, 0f), Quaternion.identity) as GameObject;
        }
    }

    /// <summary>
    /// Spawns the equipped part card from Prefabs/PartIcon, shrinks it to 0.005 scale and hides its
    /// Star1–Star4 children. An empty card name skips this. The prefab must have all four star
    /// children.
    /// </summary>
    void CardLoad()
    {
        if(csInGamePlayerData.classPlayer.card!=string.Empty)
        {
            if (card != null)
                Destroy(card);
            card = Instantiate(Resources.Load("Prefabs/PartIcon/" + csInGamePlayerData.classPlayer.card), new Vector3(1.66f, 1.5f, 0f), Quaternion.identity) as GameObject;
            card.transform.localScale = new Vector3 (0.005f, 0.005f, 0.005f);
            card.transform.FindChild("Star1").gameObject.SetActive(false);
            card.transform.FindChild("Star2").gameObject.SetActive(false);
            card.transform.FindChild("Star3").gameObject.SetActive(false);
            card.transform.FindChild("Star4").gameObject.SetActive(false);
        }
    }




    /// <summary>
    /// Activates only the selected robot's label group and fills it through CsCharLabel.Text. It
    /// then points charExpFrame at that group's ExpSlider and redraws the bar. If selectingChar is
    /// outside 0–3, charExpFrame keeps its previous target.
    /// </summary>
    void CharacterText()
    {
        if (csInGamePlayerData.classPlayer.selectingChar == 0)
        {
            charExpFrame = eliasText.transform.FindChild("ExpSlider").GetComponent<UISlider>();
            charExpFrame.transform.gameObject.SetActive(true);
            eliasText.SetActive(true);
            eliasText.GetComponent<CsCharLabel>().Text();
            leiraText.SetActive(false);
            varnsText.SetActive(false);
            novaText.SetActive(false);
        }
        else if (csInGamePlayerData.classPlayer.selectingChar == 1)
        {
            charExpFrame = leiraText.transform.FindChild("ExpSlider").GetComponent<UISlider>();
            charExpFrame.transform.gameObject.SetActive(true);
            eliasText.SetActive(false);
            leiraText.SetActive(true);
            leiraText.GetComponent<CsCharLabel>().Text();
            varnsText.SetActive(false);
            novaText.SetActive(false);
        }
        else if (csInGamePlayerData.classPlayer.selectingChar == 2)
        {
            charExpFrame = varnsText.transform.FindChild("ExpSlider").GetComponent<UISlider>();
            charExpFrame.transform.gameObject.SetActive(true);
            eliasText.SetActive(false);
            leiraText.SetActive(false);
            novaText.SetActive(false);
            varnsText.SetActive(true);
            varnsText.GetComponent<CsCharLabel>().Text();
        }
        if (csInGamePlayerData.classPlayer.selectingChar == 3)
        {
            charExpFrame = novaText.transform.FindChild("ExpSlider").GetComponent<UISlider>();
            charExpFrame.transform.gameObject.SetActive(true);
            eliasText.SetActive(false);
            leiraText.SetActive(false);
            varnsText.SetActive(false);
            novaText.SetActive(true);
            novaText.GetComponent<CsCharLabel>().Text();
        }

        //바뀐 캐릭터의 경험치바를 설정한다.
        minExpFrameWidth = 1.8f;
        UpdateCharExp();
    }

    /// <summary>
    /// Stretches the slider foreground on x to minExpFrameWidth × (exp / maxexp × 100) for the
    /// selected robot, keeping y and z. A full bar (exp equal to maxexp) gives 1.8 × 100 = 180. The
    /// slider's own value is not used.
    /// </summary>
    void UpdateCharExp()
    {
        charExpFrame.foreground.localScale = new Vector3(minExpFrameWidth *
         (csInGamePlayerData.classPlayer.exp[csInGamePlayerData.classPlayer.selectingChar] / 
         csInGamePlayerData.classPlayer.maxexp[csInGamePlayerData.classPlayer.selectingChar] * 100f),
         charExpFrame.foreground.localScale.y, 
         charExpFrame.foreground.localScale.z);
    }

    /// <summary>
    /// Steps the selection down by one, wrapping 0 to 3. Every robot moves to the slot the
    /// CharacterLoad layout gives for the new selection, so the same pattern forms around whichever
    /// robot is in front. Labels and buttons are then refreshed.
    /// </summary>
    public void CharacterLeftMove()
    {
        Debug.Log("Left");
        if (csInGamePlayerData.classPlayer.selectingChar == 0)
        {
            csInGamePlayerData.classPlayer.selectingChar = 3;
            player3Obejct.position = new Vector3(-0.1f, -2.4f, 7f);
            player0Obejct.position = new Vector3(8f, -2.4f, 14f);
            player1Obejct.position = new Vector3(-0.1f, -2.4f, 14f);
            player2Obejct.position = new Vector3(-8f, -2.4f, 14f);
        }
        else if (csInGamePlayerData.classPlayer.selectingChar == 1)
        {
            csInGamePlayerData.classPlayer.selectingChar = 0;
            player0Obejct.position = new Vector3(-0.1f, -2.4f, 7f);
            player1Obejct.position = new Vector3(8f, -2.4f, 14f);
            player2Obejct.position = new Vector3(-0.1f, -2.4f, 14f);
            player3Obejct.position = new Vector3(-8f, -2.4f, 14f);
        }
        else if (csInGamePlayerData.classPlayer.selectingChar == 2)
        {
            csInGamePlayerData.classPlayer.selectingChar = 1;
            player1Obejct.position = new Vector3(-0.1f, -2.4f, 7f);
            player2Obejct.position = new Vector3(8f, -2.4f, 14f);
            player3Obejct.position = new Vector3(-0.1f, -2.4f, 14f);
            player0Obejct.position = new Vector3(-8f, -2.4f, 14f);
        }
        else if (csInGamePlayerData.classPlayer.selectingChar == 3)
        {
            csInGamePlayerData.classPlayer.selectingChar = 2;
            player2Obejct.position = new Vector3(-0.1f, -2.4f, 7f);
            player3Obejct.position = new Vector3(8f, -2.4f, 14f);
            player0Obejct.position = new Vector3(-0.1f, -2.4f, 14f);
            player1Obejct.position = new Vector3(-8f, -2.4f, 14f);
        }

        CharacterText();
        CharacterCon();
    }

    /// <summary>
    /// Mirror of CharacterLeftMove, stepping up and wrapping 3 to 0. For example, from 1 the new
    /// front robot is 2, with 3 at x 8, 0 behind and 1 at x -8.
    /// </summary>
    public void CharacterRightMove()
    {

        Debug.Log("Right");
        if (csInGamePlayerData.classPlayer.selectingChar == 0)
        {
            csInGamePlayerData.classPlayer.selectingChar = 1;
            player1Obejct.position = new Vector3(-0.1f, -2.4f, 7f);
            player2Obejct.position = new Vector3(8f, -2.4f, 14f);
            player3Obejct.position = new Vector3(-0.1f, -2.4f, 14f);
            player0Obejct.position = new Vector3(-8f, -2.4f, 14f);
        }
        else if (csInGamePlayerData.classPlayer.selectingChar == 1)
        {
            csInGamePlayerData.classPlayer.selectingChar = 2;
            player2Obejct.position = new Vector3(-0.1f, -2.4f, 7f);
            player3Obejct.position = new Vector3(8f, -2.4f, 14f);
            player0Obejct.position = new Vector3(-0.1f, -2.4f, 14f);
            player1Obejct.position = new Vector3(-8f, -2.4f, 14f);
        }
        else if (csInGamePlayerData.classPlayer.selectingChar == 2)
        {
            csInGamePlayerData.classPlayer.selectingChar = 3;
            player3Obejct.position = new Vector3(-0.1f, -2.4f, 7f);
            player0Obejct.position = new Vector3(8f, -2.4f, 14f);
            player1Obejct.position = new Vector3(-0.1f, -2.4f, 14f);
            player2Obejct.position = new Vector3(-8f, -2.4f, 14f);
        }
        else if (csInGamePlayerData.classPlayer.selectingChar == 3)
        {
            csInGamePlayerData.classPlayer.selectingChar = 0;
            player0Obejct.position = new Vector3(-0.1f, -2.4f, 7f);
            player1Obejct.position = new Vector3(8f, -2.4f, 14f);
            player2Obejct.position = new Vector3(-0.1f, -2.4f, 14f);
            player3Obejct.position = new Vector3(-8f, -2.4f, 14f);
        }

        CharacterText();
        CharacterCon();
    }



    /// <summary>
    /// Sets the controls for the viewed robot. It takes that robot's code from chacode and searches
    /// the purchased list for it; no match means the robot is unowned. Unowned shows the buy
    /// button, lock icon and the price from moneyprice. Owned shows part setting and both select
    /// buttons and works out the current and relay markers. The two Possible flags keep their old
    /// values in the unowned case.
    /// </summary>
    public void CharacterCon()
    {
        costLabel = cost.transform.FindChild("Label").GetComponent<UILabel>();

        string strSelectChaCode = csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.selectingChar];
        // List.Find returns null when no purchased entry has a matching ChaCode.
        PurchaseChaInfo purchaseChaInfo = csInGamePlayerData.playerInfo.listPurchaseChaCode.Find(rhs => rhs.ChaCode.Equals(strSelectChaCode));
        if (purchaseChaInfo == null)
        {
            charBuyButton.SetActive(true);
            lockIcon.SetActive(true);
            partSettingButton.SetActive(false);

            charSelected.SetActive(false);
            relaySelected.SetActive(false);
            relayDeactivate.SetActive(false);
            la[7].alpha = 1;

            charselectButton.SetActive(false);
            relayselectButton.SetActive(false);
            cost.SetActive(true);

            costLabel.text = csInGamePlayerData.classPlayer.moneyprice[csInGamePlayerData.classPlayer.selectingChar].ToString();
        }
        else
        {
            charBuyButton.SetActive(false);
            lockIcon.SetActive(false);
            partSettingButton.SetActive(true);

            // Viewing the current robot: it cannot be selected again. If it is not also the relay
            // robot, the relay option is dimmed and marked deactivated.
            if (csInGamePlayerData.classPlayer.selectingChar == csInGamePlayerData.classPlayer.currentChar)
            {
                charSelectPossible = false;
                charSelected.SetActive(true);

                if (csInGamePlayerData.classPlayer.selectingChar == csInGamePlayerData.classPlayer.relayChar)
                {
                    relaySelectPossible = false;
                    relaySelected.SetActive(true);
                    relayDeactivate.SetActive(false);
                    la[7].alpha = 1;
                }
                else if (csInGamePlayerData.classPlayer.selectingChar != csInGamePlayerData.classPlayer.relayChar)
                {
                    relaySelectPossible = false;
                    relaySelected.SetActive(false);
                    relayDeactivate.SetActive(true);
                    la[7].alpha = 0.5f;
                }
            }
            else if (csInGamePlayerData.classPlayer.selectingChar != csInGamePlayerData.classPlayer.currentChar)
            {
                // Viewing another owned robot: it can be selected, and it can be set as relay
                // unless it already is.
                charSelectPossible = true;
                charSelected.SetActive(false);

                if (csInGamePlayerData.classPlayer.selectingChar == csInGamePlayerData.classPlayer.relayChar)
                {
                    relaySelectPossible = false;
                    relaySelected.SetActive(true);
                    relayDeactivate.SetActive(false);
                    la[7].alpha = 1;
                }
                else if (csInGamePlayerData.classPlayer.selectingChar != csInGamePlayerData.classPlayer.relayChar)
                {
                    relaySelectPossible = true;
                    relaySelected.SetActive(false);
                    relayDeactivate.SetActive(false);
                    la[7].alpha = 1;
                }
            }

            // Both select buttons show and the price hides for every owned robot, whatever its
            // current or relay state.
            charselectButton.SetActive(true);
            relayselectButton.SetActive(true);
            cost.SetActive(false);
        }
    }
}
