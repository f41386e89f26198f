/*
 * Drives the parts shop screen. Start records the scene change, highlights the character chosen
 * elsewhere and hides the tooltip. The public Shop list holds the parts on offer: UpdateShopList
 * fills it with table stats, and ItemNameLabel draws entries 0–3 in the upper row and 4–7 in the
 * lower. ItemPreview and ToolTipArea open and close a detail view over the same list, and
 * GashaponArea toggles the draw panel, so callers switch between the two. ShopCount counts
 * shopTime down once per second, and Update formats it for the refresh label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Serializable so Unity can show and save the list in the inspector. parttype chooses which stats
/// ItemPreview shows, and partcode names the icon prefab under Prefabs/PartIcon.
/// </summary>
[System.Serializable]
public class ShopItemClass
{
    public string parttype;
    public string partcode;
    public string partname;
    public int partattack;
    public int partdex;
    public int parthp;
    public int partcritical;
    public int partbonusgold;
    public int partbonusscore;
    public int speceialAbility1;
    public int speceialAbility2;
    public int attackbonus;
    public int levellimit;
    public int usecountlimit;
    public int actiontype;
    
}

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Seconds left until the automatic refresh; ShopCount lowers it and Update shows it as
    /// hh:mm:ss.
    /// </summary>
    public int shopTime;
    private int hour, min, sec;
    /// <summary>
    /// Draw kind set by the draw buttons: "A" for the special draw and "B" for the normal one.
    /// </summary>
    public string type;
    
    private CsInGamePlayerData csInGamePlayerData;

    public GameObject eliasButton, leiraButton, varnsButton, novaButton;
    public GameObject eliasDisable, leiraDisable, varnsDisable, novaDisable;
    public GameObject eliasConnect, leiraConnect, varnsConnect, novaConnect;
    public GameObject itemTooltip, itemSpecialTooltipLabel, itemTooltipLabel, itemTooltipNameLabel, itemTooltipOKButton;
    private UILabel itemTooltipUILabel, itemSpecialTooltipUILabel, itemTooltipNameUILabel;
    public GameObject itemList,info_ShopObject;

    public GameObject normalTextLabel, specialTextLabel, updateTimeLabel, rightShop1, rightShop2, rightShop3, listUpdateButton;
    public GameObject normalButton, specialButton;
    public GameObject goldIcon, goldLabel, garnetIcon1, garnetLabel1, garnetIcon2, garnetLabel2;
    private UILabel updateTime, specialItem1Label, specialItem2Label, specialItem3Label, specialItem4Label, normalItem1Label, normalItem2Label, normalItem3Label, normalItem4Label;

    /// <summary>
    /// Icons spawned by ItemNameLabel, one slot per shop entry, kept so the next call can destroy
    /// the old icons first.
    /// </summary>
    private GameObject[] shopPart;
    /// <summary>
    /// Larger icon shown in the tooltip, destroyed on each new preview and whenever the tooltip is
    /// toggled.
    /// </summary>
    private GameObject previewPart;

    private string name;

    public List<ShopItemClass> Shop = new List<ShopItemClass>();

    public UILabel[] la;

    private static Dictionary<string, int> kn;

    private GameObject obTable;

    private void Start()
    {
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        obTable = GameObject.Find("TableData");
        // The current scene number is copied into prevscenenum before being overwritten, so the
        // previous screen stays known; 4 is the number stored for this shop.
        csInGamePlayerData.classPlayer.prevscenenum = csInGamePlayerData.classPlayer.currentscenenum;
        csInGamePlayerData.classPlayer.currentscenenum = 4;

        // iShowChaIndex 0 to 3 selects Elias, Leira, Varns or Nova. Any other value leaves the
        // buttons as they were placed in the scene.
        int type = csInGamePlayerData.iShowChaIndex;

        if (type == 0) { SelectElias(); }
        else if (type == 1) { SelectLeira(); }
        else if (type == 2) { SelectVarns(); }
        else if (type == 3) { SelectNova(); }
        
        // Eight icon slots, matching the eight positions laid out in ItemNameLabel.
        shopPart = new GameObject[8];
        updateTime = updateTimeLabel.GetComponent<UILabel>();

        ToolTipArea(false);

        // The info panel shows only while the flag is set, and clearing it keeps the panel from
        // showing on later visits.
        if (csInGamePlayerData.classPlayer.info_shop == true)
        {
            info_ShopObject.SetActive(true);
            csInGamePlayerData.classPlayer.info_shop = false;
        }

        csInGamePlayerData.classPlayer.selectingParts = "C";

        TextSet();
    }

    /// <summary>
    /// Fills the fixed labels; la needs at least 15 elements because index 14 is written.
    /// </summary>
    private void TextSet()
    {
        la[0].text = "埃利亚斯";
        la[1].text = "高级部件";
        la[2].text = "雷拉";
        la[3].text = "普通部件";
        la[4].text = "诺瓦";
        la[5].text = "万斯";
        la[6].text = "更新目录";
        la[7].text = "特殊选取";
        la[8].text = "普通选取";
        la[9].text = "确认";
        la[10].text = "高级部件中选取1个";
        la[11].text = "所有部件中选取1个";
        la[12].text = "大厅";
        la[13].text = "部件图鉴";
        la[14].text = "机器人设置";
    }

    /// <summary>
    /// Recomputes the countdown every frame from shopTime. For 3725 seconds, hour = 1, 3725 % 3600
    /// = 125, min = 125 / 60 = 2 and sec = 125 % 60 = 5, shown as 01:02:05.
    /// </summary>
    private void Update()
    {
        hour = shopTime / 3600;
        min = (shopTime % 3600) / 60;
        sec = (shopTime % 3600) % 60;
        
        updateTime.text = "다음 자동갱신 " + hour.ToString("00") + ":" + min.ToString("00") + ":" + sec.ToString("00");
    }

    /// <summary>
    /// Each run waits a frame, lowers shopTime by one, waits one second and then starts a fresh
    /// copy of itself by name. Once shopTime is zero or less on entry, it asks UserGachaRefresh on
    /// the same object to run Work with "AQC0000", and the chain stops.
    /// </summary>
    public IEnumerator ShopCount()
    {
        yield return null;
        
        if (shopTime > 0)
        {
            shopTime--;
            
            yield return new WaitForSeconds(1.0f);

            StartCoroutine("ShopCount");
        }
        else if (shopTime <= 0)
        {
            gameObject.GetComponent<UserGachaRefresh>().StartCoroutine("Work", "AQC0000");
        }
    }

    /// <summary>
    /// Writes the names of Shop[0]–Shop[3] to the special labels and Shop[4]–Shop[7] to the normal
    /// labels under itemList, so Shop must hold at least eight entries. It then spawns a fresh icon
    /// prefab for each entry.
    /// </summary>
    public void ItemNameLabel()
    {
        // Only selectingChar 0, 1 or 2 sets name; any other value keeps the previous one.
        switch(csInGamePlayerData.classPlayer.selectingChar)
        {
            case 0:
                name = "elias";
                break;
            case 1:
                name = "leira";
                break;
            case 2:
                name = "varns";
                break;
        }

        specialItem1Label = itemList.transform.FindChild("SpecialItem1").gameObject.GetComponent<UILabel>();
        specialItem2Label = itemList.transform.FindChild("SpecialItem2").gameObject.GetComponent<UILabel>();
        specialItem3Label = itemList.transform.FindChild("SpecialItem3").gameObject.GetComponent<UILabel>();
        specialItem4Label = itemList.transform.FindChild("SpecialItem4").gameObject.GetComponent<UILabel>();
        normalItem1Label = itemList.transform.FindChild("NormalItem1").gameObject.GetComponent<UILabel>();
        normalItem2Label = itemList.transform.FindChild("NormalItem2").gameObject.GetComponent<UILabel>();
        normalItem3Label = itemList.transform.FindChild("NormalItem3").gameObject.GetComponent<UILabel>();
        normalItem4Label = itemList.transform.FindChild("NormalItem4").gameObject.GetComponent<UILabel>();

        specialItem1Label.text = Shop[0].partname;
        specialItem2Label.text = Shop[1].partname;
        specialItem3Label.text = Shop[2].partname;
        specialItem4Label.text = Shop[3].partname;
        normalItem1Label.text = Shop[4].partname;
        normalItem2Label.text = Shop[5].partname;
        normalItem3Label.text = Shop[6].partname;
        normalItem4Label.text = Shop[7].partname;
        
        Debug.Log("Shop.Count : " + Shop.Count);

        // The old icon in each slot is destroyed before its replacement is spawned, so repeated
        // calls do not pile up icons.
        for (int i = 0; i < Shop.Count; i++)
        {
            if (shopPart[i] != null)
            {
                Destroy(shopPart[i]);
            }
            
            // Slots 0–3 sit in the upper row at y 1.45 and slots 4–7 in the lower row at y 0.62.
            // Both rows use the same four x positions, -1.62, -0.92, -0.22 and 0.45.
            switch (i)
            {
                case 0:
                    shopPart[i] = Instantiate(Resources.Load("Prefabs/PartIcon/" + Shop[i].partcode), new Vector3(-1.62f, 1.45f, 0), Quaternion.identity) as GameObject;
                    break;

                case 1:
                    shopPart[i] = Instantiate(Resources.Load("Prefabs/PartIcon/" + Shop[i].partcode), new Vector3(-0.92f, 1.45f, 0), Quaternion.identity) as GameObject;
                    break;

                case 2:
                    shopPart[i] = Instantiate(Resources.Load("Prefabs/PartIcon/" + Shop[i].partcode), new Vector3(-0.22f, 1.45f, 0), Quaternion.identity) as GameObject;
                    break;

                case 3:
                    shopPart[i] = Instantiate(Resources.Load("Prefabs/PartIcon/" + Shop[i].partcode), new Vector3(0.45f, 1.45f, 0), Quaternion.identity) as GameObject;
                    break;

                case 4:
                    shopPart[i] = Instantiate(Resources.Load("Prefabs/PartIcon/" + Shop[i].partcode), new Vector3(-1.62f, 0.62f, 0), Quaternion.identity) as GameObject;
                    break;

                case 5:
                    shopPart[i] = Instantiate(Resources.Load("Prefabs/PartIcon/" + Shop[i].partcode), new Vector3(-0.92f, 0.62f, 0), Quaternion.identity) as GameObject;
                    break;

                case 6:
                    shopPart[i] = Instantiate(Resources.Load("Prefabs/PartIcon/" + Shop[i].partcode), new Vector3(-0.22f, 0.62f, 0), Quaternion.identity) as GameObject;
                    break;

                case 7:
                    shopPart[i] = Instantiate(Resources.Load("Prefabs/PartIcon/" + Shop[i].partcode), new Vector3(0.45f, 0.62f, 0), Quaternion.identity) as GameObject;
                    break;
            }

            // Icons shrink to 0.003 scale, and each of the children Star1 to Star4 is raised by
            // 0.05 in world space, so the prefab must have all four.
            shopPart[i].transform.localScale = new Vector3(0.003f, 0.003f, 0.003f);
            shopPart[i].transform.FindChild("Star1").position = new Vector3(shopPart[i].transform.FindChild("Star1").position.x, shopPart[i].transform.FindChild("Star1").position.y + 0.05f, shopPart[i].transform.FindChild("Star1").position.z);
            shopPart[i].transform.FindChild("Star2").position = new Vector3(shopPart[i].transform.FindChild("Star2").position.x, shopPart[i].transform.FindChild("Star2").position.y + 0.05f, shopPart[i].transform.FindChild("Star2").position.z);
            shopPart[i].transform.FindChild("Star3").position = new Vector3(shopPart[i].transform.FindChild("Star3").position.x, shopPart[i].transform.FindChild("Star3").position.y + 0.05f, shopPart[i].transform.FindChild("Star3").position.z);
            shopPart[i].transform.FindChild("Star4").position = new Vector3(shopPart[i].transform.FindChild("Star4").position.x, shopPart[i].transform.FindChild("Star4").position.y + 0.05f, shopPart[i].transform.FindChild("Star4").position.z);
        }
    }

    /// <summary>
    /// Fills the tooltip for Shop[num] and spawns a larger copy of its icon, so num must be a valid
    /// Shop index. Line breaks in the name become spaces for the single-line name label.
    /// </summary>
    public void ItemPreview(int num)
    {
        itemTooltipUILabel = itemTooltipLabel.GetComponent<UILabel>();
        itemSpecialTooltipUILabel = itemSpecialTooltipLabel.GetComponent<UILabel>();
        itemTooltipNameUILabel = itemTooltipNameLabel.GetComponent<UILabel>();

        itemTooltipNameUILabel.text = Shop[num].partname.Replace("\n", " ");

        if (previewPart != null)
        {
            Destroy(previewPart);
        }

        // Only the stats matching parttype are shown. "A" shows attack and dexterity and clears
        // the special label; "B" and "E" show attack, "C" critical, "D" hp and "F" dexterity. "Y",
        // "Z" and unknown types leave the previous label text in place.
        switch (Shop[num].parttype)
        {
            case "A":
                itemTooltipUILabel.text = "攻击力 : " + Shop[num].partattack + "\n" + "敏捷 : " + Shop[num].partdex;
                itemSpecialTooltipUILabel.text = "";
                break;
            case "B":
                itemTooltipUILabel.text = "攻击力 : " + Shop[num].partattack;
                break;
            case "C":
                itemTooltipUILabel.text = "致命打击 : " + Shop[num].partcritical;
                break;
            case "D":
                itemTooltipUILabel.text = "体力 : " + Shop[num].parthp;
                break;
            case "E":
                itemTooltipUILabel.text = "攻击力 : " + Shop[num].partattack;
                break;
            case "F":
                itemTooltipUILabel.text = "敏捷 : " + Shop[num].partdex;
                break;
            case "Y":
                break;
            case "Z":
                break;
        }
        // Spawned after any old preview is destroyed, at a fixed spot slightly in front (z -0.1).
        // Its scale of 0.0045 is 1.5 times that of the list icons.
        previewPart = Instantiate(Resources.Load("Prefabs/PartIcon/" + Shop[num].partcode), new Vector3(1.7f, 0.95f, -0.1f), Quaternion.identity) as GameObject;
        previewPart.transform.localScale = new Vector3(0.0045f, 0.0045f, 0.0045f);

    }

    /// <summary>
    /// Marks Elias as the active character: its button is hidden and its disabled and connect
    /// objects are shown, while the other three buttons are re-enabled and their markers cleared.
    /// SelectLeira, SelectVarns and SelectNova follow the same pattern for their own character.
    /// </summary>
    public void SelectElias()
    {
        eliasButton.SetActive(false);
        eliasDisable.SetActive(true);
        eliasConnect.SetActive(true);

        leiraButton.SetActive(true);
        leiraDisable.SetActive(false);
        leiraConnect.SetActive(false);

        varnsButton.SetActive(true);
        varnsDisable.SetActive(false);
        varnsConnect.SetActive(false);
        novaConnect.SetActive(false);

        novaButton.SetActive(true);
        novaDisable.SetActive(false);
    }

    public void SelectLeira()
    {
        leiraButton.SetActive(false);
        leiraDisable.SetActive(true);
        leiraConnect.SetActive(true);

        eliasButton.SetActive(true);
        eliasDisable.SetActive(false);
        eliasConnect.SetActive(false);

        varnsButton.SetActive(true);
        varnsDisable.SetActive(false);
        varnsConnect.SetActive(false);
        novaConnect.SetActive(false);

        novaButton.SetActive(true);
        novaDisable.SetActive(false);
    }

    public void SelectVarns()
    {
        varnsButton.SetActive(false);
        varnsDisable.SetActive(true);
        varnsConnect.SetActive(true);
        novaConnect.SetActive(false);

        leiraButton.SetActive(true);
        leiraDisable.SetActive(false);
        leiraConnect.SetActive(false);

        eliasButton.SetActive(true);
        eliasDisable.SetActive(false);
        eliasConnect.SetActive(false);

        novaButton.SetActive(true);
        novaDisable.SetActive(false);
    }

    public void SelectNova()
    {
        varnsButton.SetActive(true);
        varnsDisable.SetActive(false);
        varnsConnect.SetActive(false);
        novaConnect.SetActive(true);

        leiraButton.SetActive(true);
        leiraDisable.SetActive(false);
        leiraConnect.SetActive(false);

        eliasButton.SetActive(true);
        eliasDisable.SetActive(false);
        eliasConnect.SetActive(false);

        novaButton.SetActive(false);
        novaDisable.SetActive(true);
    }

    /// <summary>
    /// Shows or hides the tooltip frame, labels and OK button together. Any preview icon is
    /// destroyed either way, so showing starts without one until ItemPreview spawns it.
    /// </summary>
    public void ToolTipArea(bool flag)
    {
        itemTooltip.SetActive(flag);
        itemTooltipLabel.SetActive(flag);
        itemTooltipNameLabel.SetActive(flag);
        itemTooltipOKButton.SetActive(flag);

        if (previewPart != null)
        {
            Destroy(previewPart);
        }
    }

    /// <summary>
    /// Toggles every draw-panel control at once. The shown callers pair GashaponArea(true) with
    /// ToolTipArea(false), so the panel and the tooltip take turns on screen.
    /// </summary>
    public void GashaponArea(bool flag)
    {
        normalTextLabel.SetActive(flag);
        specialTextLabel.SetActive(flag);
        updateTimeLabel.SetActive(flag);
        rightShop1.SetActive(flag);
        rightShop2.SetActive(flag);
        rightShop3.SetActive(flag);
        listUpdateButton.SetActive(flag);
        normalButton.SetActive(flag);
        specialButton.SetActive(flag);
        goldIcon.SetActive(flag);
        goldLabel.SetActive(flag);
        garnetIcon1.SetActive(flag);
        garnetLabel1.SetActive(flag);
        garnetIcon2.SetActive(flag);
        garnetLabel2.SetActive(flag);
    }

    /// <summary>
    /// Copies table stats into each Shop entry, looked up by the given character code and the
    /// entry's partcode. If the TableData object was not found at Start, it logs and leaves the
    /// list untouched.
    /// </summary>
    public void UpdateShopList(string _strChaCode)
    {
        if (obTable == null)
        {
            Debug.Log("Not Found Table");
            return;
        }
        
        CsLoadingTablePart tableData = obTable.GetComponent<CsLoadingTablePart>();
        
        // Entries are changed in place, so ItemNameLabel and ItemPreview show the new values the
        // next time they are called.
        foreach (ShopItemClass _shopItem in Shop)
        {
            PartItem _tableItem =  tableData.GetPartInfo(_strChaCode, _shopItem.partcode);

            _shopItem.partname = _tableItem.PartName;
            _shopItem.partattack = _tableItem.AttackPower;
            _shopItem.partdex = _tableItem.Quick;
            _shopItem.parthp = _tableItem.HP;
            _shopItem.partcritical = _tableItem.Critical;
            _shopItem.partbonusgold = _tableItem.BonusGold;
            _shopItem.partbonusscore = _tableItem.BonusScore;
            _shopItem.speceialAbility1 = _tableItem.SpecailAbility1;
            _shopItem.speceialAbility2 = _tableItem.SpecailAbility2;
            _shopItem.attackbonus = _tableItem.AttackPowerBonus;
            _shopItem.levellimit = _tableItem.LevelLimit;
            _shopItem.usecountlimit = _tableItem.UseCountLimit;
            _shopItem.actiontype = _tableItem.ActionType;
        }
    }
}
