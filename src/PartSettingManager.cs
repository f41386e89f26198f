/*
 * Runs the part-setting scene. In Awake it caches the shared CsInGamePlayerData from the
 * GlobalData object and this object's CsShowPart, and Start depends on both. Start records the
 * scene change, puts every widget into a known state and spawns the selected character plus any
 * saved pet and card. It then builds the part list through CsShowPart and sets the labels.
 * ButtonLoad reads CsShowPart's entry at itemcount to choose which upgrade, equip and buy controls
 * and which price display are visible. CharacterLoad, PetLoad and CardLoad each replace or
 * reorient one spawned object and keep the transforms behind PlayerTransform and PetTransform
 * current.
 */
using UnityEngine;

public class PartSettingManager : MonoBehaviour
{
    /// <summary>
    /// CharacterLoad(true) replaces this with a fresh instance, while CharacterLoad(false) only
    /// reorients whatever it already holds.
    /// </summary>
    public GameObject player;						//캐릭터
    public GameObject info_PartSettingObject;		//튜토리얼 제어 오브젝트


    /// <summary>
    /// PetLoad destroys the instance held here before spawning the next one, so at most one pet is
    /// kept.
    /// </summary>
    private GameObject pet;					//펫
    /// <summary>
    /// CardLoad replaces the instance held here in the same way.
    /// </summary>
    private GameObject card;				//카드
    public GameObject UpgradeButton;				//강화버튼
    public GameObject EquipButton;					//장착버튼
    public GameObject BuyButton;					//구입버튼
    public GameObject UpgradeNot;
    public GameObject EquipNot;
    public GameObject BuyNot;
    public UILabel BuyNotText;
    public UILabel _equipNotText;

    public GameObject partseletui;				//파츠선택UI
    public GameObject weaponSprite;
    public GameObject gunSprite;				//추가 무기
    public GameObject headSprite;
    public GameObject bodySprite;
    public GameObject armsSprite;
    public GameObject legsSprite;
    public GameObject cardSprite;
    public GameObject petSprite;


    public GameObject coin;						//동전
    public GameObject garnet;					//가넷(보석)
    /// <summary>
    /// ButtonLoad repoints this to the PriceLabel child of garnet or coin, whichever it used last.
    /// </summary>
    private UILabel priceLabel;
    public GameObject shopinfoLabel;
    public GameObject setCant;
    public GameObject setted;
    private CsInGamePlayerData csInGamePlayerData;

    /// <summary>
    /// Start forces this back to "C" and copies it into classPlayer.selectingParts.
    /// </summary>
    public string type = "C";              //파츠타입(A:부품 ,B:장비, C:세트, D:애착 인형->지원폐지 ,E:카드, F:펫)

    public GameObject m_obUpgradeFX; //강화FX 



    /// <summary>
    /// TextSet writes indices 0 through 18, so this array needs at least 19 labels.
    /// </summary>
    public UILabel[] la;


    private Transform m_transPlayer;
    private Transform m_transPet;
    /// <summary>
    /// This is null until CharacterLoad has run once.
    /// </summary>
    public Transform PlayerTransform
    {
        get
        {
            return m_transPlayer;
        }
    }


    /// <summary>
    /// This is null until PetLoad runs, because PetLoad is the only place m_transPet is assigned.
    /// </summary>
    public Transform PetTransform
    {
        get
        {
            return m_transPet;
        }
    }


    private CsShowPart csShowPart;


    /// <summary>
    /// CharacterLoad picks the spawn position from the character index, and the value is kept
    /// between calls.
    /// </summary>
    private Vector3 pos = Vector3.zero;
    public Vector3 anglePos = Vector3.zero;
    /// <summary>
    /// PetLoad captures this from the new pet, and CharacterLoad writes it back to the pet's local
    /// rotation.
    /// </summary>
    public Vector3 vPetanglePos = Vector3.zero;

    void Awake()
    {
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csShowPart = GetComponent<CsShowPart>();
    }


    // Use this for initialization
    void Start()
    {
        // The current scene number is copied into prevscenenum before it is overwritten. In the
        // reverse order, prevscenenum would receive 3.
        csInGamePlayerData.classPlayer.prevscenenum = csInGamePlayerData.classPlayer.currentscenenum;
        csInGamePlayerData.classPlayer.currentscenenum = 3;

        // Every widget is reset here, and only partseletui and headSprite start visible.
        UpgradeButton.SetActive(false);
        EquipButton.SetActive(false);
        BuyButton.SetActive(false);
        UpgradeNot.SetActive(false);
        EquipNot.SetActive(false);
        _equipNotText.gameObject.SetActive(false);
        BuyNot.SetActive(false);
        BuyNotText.gameObject.SetActive(false);
        partseletui.SetActive(true);
        weaponSprite.SetActive(false);
        gunSprite.SetActive(false);
        headSprite.SetActive(true);
        bodySprite.SetActive(false);
        armsSprite.SetActive(false);
        legsSprite.SetActive(false);
        cardSprite.SetActive(false);
        petSprite.SetActive(false);
        garnet.SetActive(false);
        coin.SetActive(false);
        setCant.SetActive(false);
        setted.SetActive(false);

        type = "C";
        // The starting type is stored in the shared player data so code that reads classPlayer
        // sees the same selection.
        csInGamePlayerData.classPlayer.selectingParts = type;

        // CharacterLoad runs before PetLoad, so m_transPet is still null here and its pet-rotation
        // step is skipped on this first call.
        CharacterLoad(true);

        // A pet or card is spawned only when its saved name is non-empty. The name is appended to
        // its resource folder path.
        if (csInGamePlayerData.classPlayer.pet != string.Empty)
        {
            PetLoad("Prefabs/Lobby/" + csInGamePlayerData.classPlayer.pet);
        }

        if (csInGamePlayerData.classPlayer.card != string.Empty)
        {
            CardLoad("Prefabs/PartIcon/" + csInGamePlayerData.classPlayer.card);
        }

        //튜토리얼
        if (csInGamePlayerData.classPlayer.info_partsetting)
        {
            info_PartSettingObject.SetActive(true);
            // The flag is cleared right after the tutorial object is shown, so this data only
            // opens it once.
            csInGamePlayerData.classPlayer.info_partsetting = false;
        }

        // The list is built for the character code at iShowChaIndex and type "C". ButtonLoad below
        // reads csShowPart's entry at itemcount, so it runs after SetPartList and PartShow.
        csShowPart.SetPartList(csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.iShowChaIndex], type);
        csShowPart.oneTimeCheck = true;
        csShowPart.PartShow(true);

        ButtonLoad();
        TextSet();
    }

    //선택창 텍스트 설정
    void TextSet()
    {
        la[0].text = "臂";
        la[1].text = "头";
        la[2].text = "机师";
        la[3].text = "主武器";
        la[4].text = "身体";
        la[5].text = "辅助武器";
        la[6].text = "腿";
        la[7].text = "宠物";
        la[8].text = "机器人回转";
        la[9].text = "机甲库专用部件";
        // la[9] receives its text but is hidden straight away.
        la[9].gameObject.SetActive(false);
        la[10].text = "部件选择";
        la[11].text = "初始化";
        la[12].text = "大厅";
        la[13].text = "部件图鉴";
        la[14].text = "机器人设置";
        la[15].text = "强化";
        la[16].text = "装备";
        la[17].text = "购买";
        la[18].text = "正在安装";
        // These two labels reuse the same strings as la[17] and la[18].
        BuyNotText.text = "购买";
        _equipNotText.text = "正在安装";
    }

    //캐릭터 재생성
    public void CharacterLoad(bool flag)
    {
        // With true, a new model is spawned and anglePos is reset. With false, the current
        // anglePos is only reapplied to the existing player and the transforms are refreshed.
        if (flag)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("Prefabs/Lobby/");

            // Indices 0 and 1 spawn at x -4.6, and indices 2 and 3 at x -4.0, all at y -2.2 and z
            // 6.5. For example, index 2 loads "Prefabs/Lobby/varns" at (-4.0, -2.2, 6.5). Any
            // other index appends no name and keeps the previous pos.
            int num = csInGamePlayerData.iShowChaIndex;
            if (num == 0)
            {
                sb.Append("elias");

                pos.x = -4.6f;
                pos.y = -2.2f;
                pos.z = 6.5f;
            }
            else if (num == 1)
            {
                sb.Append("leira");

                pos.x = -4.6f;
                pos.y = -2.2f;
                pos.z = 6.5f;
            }
            else if (num == 2)
            {
                sb.Append("varns");
                pos.x = -4.0f;
                pos.y = -2.2f;
                pos.z = 6.5f;
            }
            else if (num == 3)
            {
                sb.Append("nova");
                pos.x = -4.0f;
                pos.y = -2.2f;
                pos.z = 6.5f;
            }

            anglePos.x = 0;
            anglePos.y = 340;
            anglePos.z = 0;

            // Resources.Load returns a plain Object, so the instantiated clone is cast to
            // GameObject.
            player = (GameObject)Instantiate(Resources.Load(sb.ToString()), //위치선택
                                             pos,
                                             Quaternion.identity);//각도

        }
        // The object spawns with identity rotation, so anglePos is applied afterward. This happens
        // on both paths.
        player.transform.eulerAngles = anglePos;

        m_transPlayer = player.transform;

        // This restores the pet rotation that PetLoad captured. It is skipped until a pet exists.
        if (m_transPet != null)
        {
            m_transPet.localEulerAngles = vPetanglePos;
        }
    }


    //펫재생성
    public void PetLoad(string mypet)
    {
        Debug.Log("mypet === " + mypet);

        // Unity's Destroy takes effect at the end of the frame, so the old and new pet briefly
        // coexist.
        if (pet != null)
        {
            Destroy(pet);
        }
        pet = (GameObject)Instantiate(Resources.Load(mypet), //위치선택
                                      new Vector3(-0.35f, -0.75f, 0.0f),
                                      Quaternion.identity);//각도

        m_transPet = pet.transform;
        // The pet's rotation right after spawning is recorded so CharacterLoad can put it back
        // later.
        vPetanglePos = pet.transform.localEulerAngles;
    }

    //카드 재생성
    public void CardLoad(string mycard)
    {
        if (card != null)
        {
            Destroy(card);    //지워라
        }

        card = (GameObject)Instantiate(Resources.Load(mycard),
                                       new Vector3(-0.34f, 1.6f, 0.0f),
                                       Quaternion.identity);

        // The card is passed with the 2DGUI layer index to csShowPart.SetLayerRecursively, then
        // shrunk to 0.0035 scale.
        csShowPart.SetLayerRecursively(card, LayerMask.NameToLayer("2DGUI"));
        card.transform.localScale = new Vector3(0.0035f, 0.0035f, 0.0035f);

        //개화상태	//보유카드에 표시
        card.transform.FindChild("Star1").gameObject.SetActive(false);
        // Star1 through Star4 must exist under the card. FindChild gives null for a missing name,
        // so the chained gameObject access would throw.
        card.transform.FindChild("Star2").gameObject.SetActive(false);
        card.transform.FindChild("Star3").gameObject.SetActive(false);
        card.transform.FindChild("Star4").gameObject.SetActive(false);

    }


    //버튼들 로드
    public void ButtonLoad()
    {
        // Controls come in three groups. Owned items show upgrade and equip state. Unowned items
        // on sale show a buy button or a level block. Anything else shows only shopinfoLabel.
        if (csShowPart.PI[csShowPart.itemcount].bHave)
        {
            setCant.SetActive(false);
            UpgradeButton.SetActive(true);
            UpgradeNot.SetActive(false);
            BuyButton.SetActive(false);
            BuyNot.SetActive(false);
            BuyNotText.gameObject.SetActive(false);
            garnet.SetActive(false);
            coin.SetActive(false);
            shopinfoLabel.SetActive(false);

            // An isSelect value of 1 hides the equip button and shows EquipNot, its text and
            // setted instead.
            if (csShowPart.PI[csShowPart.itemcount].isSelect == 1)
            {
                EquipButton.SetActive(false);
                EquipNot.SetActive(true);
                _equipNotText.gameObject.SetActive(true);
                setted.SetActive(true);
            }
            else
            {
                EquipButton.SetActive(true);
                EquipNot.SetActive(false);
                _equipNotText.gameObject.SetActive(false);
                setted.SetActive(false);
            }
        }
        else
        {
            UpgradeButton.SetActive(false);
            UpgradeNot.SetActive(false);
            EquipButton.SetActive(false);
            EquipNot.SetActive(false);
            _equipNotText.gameObject.SetActive(false);
            setted.SetActive(false);
            setCant.SetActive(true);

            // Only isSale equal to 1 opens the purchase path. Any other value hides every buy
            // control and shows shopinfoLabel.
            if (csShowPart.PI[csShowPart.itemcount].isSale == 1)
            {
                // The test is inclusive, so level 10 against levellimit 10 shows the buy button,
                // while level 9 falls to the level-short branch.
                if (csInGamePlayerData.classPlayer.level[csInGamePlayerData.iShowChaIndex] >= csShowPart.PI[csShowPart.itemcount].levellimit)
                {
                    BuyButton.SetActive(true);
                    BuyNot.SetActive(false);
                    BuyNotText.gameObject.SetActive(false);

                    // "A" shows garnet with moneypointprice and "B" shows coin with goldprice. Any
                    // other type leaves garnet and coin as they were. N0 adds group separators, so
                    // 1500 becomes "1,500" in an en-US culture.
                    if (csShowPart.PI[csShowPart.itemcount].purchasetype == "A")//钻石
                    {
                        garnet.SetActive(true);
                        coin.SetActive(false);
                        GameObject go = garnet.transform.FindChild("PriceLabel").gameObject;
                        priceLabel = go.GetComponent<UILabel>();
                        priceLabel.text = csShowPart.PI[csShowPart.itemcount].moneypointprice.ToString("N0");
                    }
                    else if (csShowPart.PI[csShowPart.itemcount].purchasetype == "B")//金币
                    {
                        garnet.SetActive(false);
                        coin.SetActive(true);
                        GameObject go = coin.transform.FindChild("PriceLabel").gameObject;
                        priceLabel = go.GetComponent<UILabel>();
                        priceLabel.text = csShowPart.PI[csShowPart.itemcount].goldprice.ToString("N0");
                    }
                    shopinfoLabel.SetActive(false);
                }
                else//레벨 부족
                {
                    BuyButton.SetActive(false);
                    // This branch hides BuyButton. For any type other than "G", the BuyNot block
                    // is shown instead.
                    if (csShowPart.PI[csShowPart.itemcount].purchasetype != "G")
                    {
                        BuyNot.SetActive(true);
                        BuyNotText.gameObject.SetActive(true);
                        shopinfoLabel.SetActive(false);
                    }
                    // The coin display with goldprice is shown here whatever the purchasetype is.
                    garnet.SetActive(false);
                    coin.SetActive(true);
                    {
                        GameObject go2 = coin.transform.FindChild("PriceLabel").gameObject;
                        priceLabel = go2.GetComponent<UILabel>();
                        priceLabel.text = csShowPart.PI[csShowPart.itemcount].goldprice.ToString("N0");
                    }

                    // For "G", the BuyNot block set above is hidden again and shopinfoLabel is
                    // shown instead.
                    if (csShowPart.PI[csShowPart.itemcount].purchasetype == "G")//无法购买
                    {
                        BuyNot.SetActive(false);
                        BuyNotText.gameObject.SetActive(false);
                        shopinfoLabel.SetActive(true);
                    }

                }
            }
            else
            {
                BuyButton.SetActive(false);
                BuyNot.SetActive(false);
                BuyNotText.gameObject.SetActive(false);
                garnet.SetActive(false);
                coin.SetActive(false);
                shopinfoLabel.SetActive(true);
            }
        }
    }


    public void StartFX()
    {
        // The object is activated before Play, because a legacy Animation on an inactive object
        // does not play.
        if (!m_obUpgradeFX.activeSelf)
        {
            m_obUpgradeFX.SetActive(true);
        }
        // The animation property is the legacy shortcut to the object's Animation component. Play
        // starts its default clip.
        m_obUpgradeFX.animation.Play();
    }
}
