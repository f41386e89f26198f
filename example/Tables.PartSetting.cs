// The host's tables for Lobby(PartSetting): parts, cards and pets.
using System;
using EngineHost;
using SimpleJSON;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// These are anchor prefixes. PartLeft and PartRight end inside PartSelectUI and Info, so
        /// names appended to them land under those objects.
        /// </summary>
        const string PartTop = "UI Root (2D)/Camera/Anchor_TopLeft/";
        const string PartLeft = "UI Root (2D)/Camera/Anchor_Left/PartSelectUI/";
        const string PartCenter = "UI Root (2D)/Camera/Anchor_Center/";
        const string PartRight = "UI Root (2D)/Camera/Anchor_Right/Info/";
        const string PartBottom = "UI Root (2D)/Camera/Anchor_BottomRight/";

        /// <summary>Lobby(PartSetting): PartSettingManager with the part view (CsShowPart, UITextLabel) and the buy, upgrade
        /// and equip scripts; the part-type tabs, arrows, drag area and rotate buttons; the buy/upgrade/equip buttons with
        /// their marks and price; the info labels; navigation and the parts book.</summary>
        static void LobbyPartSetting()
        {
            // One object holds the manager, the part view, the text panel and every buy and
            // upgrade script, so the code below can take each of them from it.
            GameObject manager = Make("PartSettingManager", typeof(PartSettingManager), typeof(CsShowPart), typeof(UITextLabel),
                typeof(PurchaseCard), typeof(UpgradePet), typeof(PurchasePart), typeof(PurchasePet), typeof(UpgradePart), typeof(UpgradeCard));
            PartSettingManager psm = manager.GetComponent<PartSettingManager>();
            CsShowPart show = manager.GetComponent<CsShowPart>();

            // The part-type tabs: CsCallPart reads its type from the name after "PartButton"; each has its highlight.
            psm.partseletui = Make(PartLeft.TrimEnd('/'));
            // The marks and the tab labels are indexed the same way as tabs.
            GameObject[] marks = new GameObject[8];
            string[] tabs = { "Weapon", "Gun", "Head", "Body", "Arms", "Legs", "Card", "Pet" };
            UILabel[] tabLabels = new UILabel[8];
            for (int i = 0; i < tabs.Length; i++)
            {
                // For i = 0 this makes "PartButtonWeapon", which sends ButtonClick to its own
                // CsCallPart. That CsCallPart is then given the manager and the part view.
                CsCallPart call = Button(PartLeft + "PartButton" + tabs[i], null, "ButtonClick", typeof(CsCallPart)).GetComponent<CsCallPart>();
                call.partSettingManager = psm;
                call.csShowPart = show;
                // Each tab's highlight is a child named Selected with the sprite "tab_selected".
                marks[i] = Sprite(PartLeft + "PartButton" + tabs[i] + "/Selected", "tab_selected");
                tabLabels[i] = Label(PartLeft + "PartButton" + tabs[i] + "/Label");
            }
            // The marks go to the manager in tab order, from index 0 Weapon to index 7 Pet.
            psm.weaponSprite = marks[0]; psm.gunSprite = marks[1]; psm.headSprite = marks[2]; psm.bodySprite = marks[3];
            psm.armsSprite = marks[4]; psm.legsSprite = marks[5]; psm.cardSprite = marks[6]; psm.petSprite = marks[7];

            // Browsing: the arrows, a drag over the part (CsPartChangeTouch), the rotate buttons (CsRotate reads their names) and the reset.
            Button(PartCenter + "LeftArrow", null, "ButtonClick", typeof(UILeftArrowButton));
            Button(PartCenter + "RightArrow", null, "ButtonClick", typeof(UIRightArrowButton));
            Make(PartCenter + "TouchArea", typeof(BoxCollider), typeof(CsPartChangeTouch));
            // Both rotate buttons get a speed of 90 and a collider, but no button message.
            Make(PartCenter + "ButtonRotateL", typeof(BoxCollider), typeof(CsRotate)).GetComponent<CsRotate>().speed = 90f;
            Make(PartCenter + "ButtonRotateR", typeof(BoxCollider), typeof(CsRotate)).GetComponent<CsRotate>().speed = 90f;
            // Kept for the caption array at the end.
            UILabel rotateLabel = Label(PartCenter + "RotateLabel");
            Button(PartCenter + "ResetButton", null, "ButtonClick", typeof(CsUIVisibleButton));

            // The buy, upgrade and equip buttons, their "not" marks, the price and the shop-only note.
            psm.UpgradeButton = Button(PartBottom + "UpgradeButton", null, "ButtonClick", typeof(CsPartUpgradeQuestion));
            psm.EquipButton = Button(PartBottom + "EquipButton", null, "ButtonClick", typeof(CsPartSelectButton));
            psm.BuyButton = Button(PartBottom + "BuyButton", null, "ButtonClick", typeof(CsPartBuyQuestion));
            // Each "not" mark is a "button_off" sprite, and BuyNot and EquipNot each get a Label
            // child that the manager holds.
            psm.UpgradeNot = Sprite(PartBottom + "UpgradeNot", "button_off");
            psm.EquipNot = Sprite(PartBottom + "EquipNot", "button_off");
            psm.BuyNot = Sprite(PartBottom + "BuyNot", "button_off");
            psm.BuyNotText = Label(PartBottom + "BuyNot/Label");
            psm._equipNotText = Label(PartBottom + "EquipNot/Label");
            // The garnet and gold price icons each get a PriceLabel child, which is not stored.
            psm.garnet = Sprite(PartBottom + "Garnet", "garnet");
            Label(PartBottom + "Garnet/PriceLabel");
            psm.coin = Sprite(PartBottom + "Coin", "gold");
            Label(PartBottom + "Coin/PriceLabel");
            // The shop note is stored as its GameObject, and its text is set here from
            // DefineString.SHOP_ONLY.
            psm.shopinfoLabel = Label(PartBottom + "ShopInfo").gameObject;
            psm.shopinfoLabel.GetComponent<UILabel>().text = DefineString.SHOP_ONLY;
            psm.setCant = Sprite(PartRight + "SetCant", "set_cant");
            psm.setted = Sprite(PartRight + "Setted", "setted");
            // The upgrade effect and the info panel start inactive, so Show lists neither of them.
            psm.m_obUpgradeFX = Make(PartCenter + "UpgradeFX", typeof(Animation));
            psm.m_obUpgradeFX.SetActive(false);
            psm.info_PartSettingObject = Make(PartCenter + "InfoPartSetting");
            psm.info_PartSettingObject.SetActive(false);

            // Navigation: lobby, back, garage; the parts book (Lobby(Shop)'s PartsPopup, whose detail popup upgrades with UpgradePart here).
            Button(PartTop + "LobbyButton", null, "ButtonClick", typeof(UILobbyButton));
            Button(PartTop + "BackButton", null, "ButtonClick", typeof(UIPrevButton));
            Button(PartTop + "GarageButton", null, "ButtonClick", typeof(UIGarageButton));
            // The parts popup is built when the scene is built, and the book button holds it.
            Button(PartTop + "PartsBookButton", null, "ButtonClick", typeof(CsPartsBookButton)).GetComponent<CsPartsBookButton>().partspopup = PartsPopup();

            // The character lines and the shown part's panel (UITextLabel).
            UITextLabel info = manager.GetComponent<UITextLabel>();
            // Each PartInfo call makes a label under PartRight and returns its object, so "HP"
            // becomes ".../Anchor_Right/Info/HP".
            info.charName = PartInfo("CharName"); info.hp = PartInfo("HP"); info.dex = PartInfo("Dex"); info.att = PartInfo("Att");
            info.attSpeed = PartInfo("AttSpeed"); info.cri = PartInfo("Critical"); info.bonusGold = PartInfo("BonusGold");
            info.bonusScore = PartInfo("BonusScore"); info.charSkill = PartInfo("CharSkill");
            info.special1Skill = PartInfo("Skill1"); info.special2Skill = PartInfo("Skill2"); info.special3Skill = PartInfo("Skill3");
            info.special4Skill = PartInfo("Skill4"); info.special5Skill = PartInfo("Skill5"); info.special6Skill = PartInfo("Skill6");
            // The three medals are sprites under Info/Part.
            info.medalgold = Sprite(PartRight + "Part/MedalGold", "medal_gold");
            info.medalsilver = Sprite(PartRight + "Part/MedalSilver", "medal_silver");
            info.medalbronze = Sprite(PartRight + "Part/MedalBronze", "medal_bronze");
            info.partlevel = PartInfo("Part/Level"); info.partname = PartInfo("Part/Name"); info.levellimit = PartInfo("Part/LevelLimit");
            info.parttype = PartInfo("Part/Type"); info.status1 = PartInfo("Part/Status1"); info.status2 = PartInfo("Part/Status2");
            info.status3 = PartInfo("Part/Status3"); info.status4 = PartInfo("Part/Status4");
            info.special1 = PartInfo("Part/Special1"); info.special2 = PartInfo("Part/Special2");

            // la[0..18] (PartSettingManager.TextSet): the tab captions, rotate, shop-only, titles, buttons.
            psm.la = new[]
            {
                tabLabels[4], tabLabels[2], tabLabels[6], tabLabels[0], tabLabels[3], tabLabels[1], tabLabels[5], tabLabels[7],
                rotateLabel, Label(PartCenter + "ShopOnlyLabel"), Label("UI Root (2D)/Camera/Anchor_Left/PartSelectUI/Title"),
                Label(PartCenter + "ResetButton/Label"), Label(PartTop + "LobbyButton/Label"), Label(PartTop + "PartsBookButton/Label"),
                Label(PartTop + "GarageButton/Label"), Label(PartBottom + "UpgradeButton/Label"), Label(PartBottom + "EquipButton/Label"),
                Label(PartBottom + "BuyButton/Label"), Label(PartRight + "Setted/Label"),
            };
        }

        /// <summary>
        /// Returns the object rather than the label, because the UITextLabel fields take
        /// GameObjects.
        /// </summary>
        static GameObject PartInfo(string name) { return Label(PartRight + name).gameObject; }
    }

    public static partial class Prefabs
    {
        /// <summary>For every part of Data/PartItemTable: its icon (Prefabs/PartIcon/&lt;partCode&gt;, with the level stars
        /// Star1-Star4) and, for the robot parts (types A-F), its model in the RoboParts bundle (a skinned mesh that the
        /// robots' CsPartsChange* fit on). The parts detail popup. Pet models (Prefabs/Lobby/&lt;petCode&gt;) are blank
        /// placeholders.</summary>
        static void RegisterPartSetting()
        {
            // Reads the part table from Resources and walks every group of dicPartItemTable, then
            // every entry of each group's ListPartItem.
            JSONNode groups = JSON.Parse(((TextAsset)Resources.Load("Data/PartItemTable")).text)["dicPartItemTable"];
            for (int g = 0; g < groups.Count; g++)
                for (int i = 0; i < groups[g]["ListPartItem"].Count; i++)
                {
                    // The SimpleJSON nodes convert to strings implicitly.
                    string code = groups[g]["ListPartItem"][i]["PartCode"], type = groups[g]["ListPartItem"][i]["PartType"];
                    // Every part gets an icon, whatever its type.
                    PartIcon(code);
                    // Parts of type Y or Z stop here, so they have an icon but no model entry.
                    if (type == "Y" || type == "Z") continue;
                    // code is declared inside the loop body, so each lambda keeps its own part's
                    // code. A new model is built each time the factory is called.
                    Driver.Prefabs["RoboParts(And).unity3d/" + code] = () =>
                    {
                        GameObject part = new GameObject(code);
                        part.transform.Find("mesh").gameObject.AddComponent<SkinnedMeshRenderer>();
                        return part;
                    };
                }
            // Registered once, after the loops.
            Driver.Prefabs["Prefabs/Lobby/PartsDetailPopup"] = PartsDetailPopup;
        }

        static void PartIcon(string code)
        {
            // Assigning through the indexer means a repeated code replaces the earlier factory
            // instead of failing.
            Driver.Prefabs["Prefabs/PartIcon/" + code] = () =>
            {
                GameObject root = new GameObject(code);
                root.AddComponent<UISprite>().spriteName = code;
                // Star1 to Star4 each get the "star" sprite.
                for (int i = 1; i <= 4; i++) root.transform.Find("Star" + i).gameObject.AddComponent<UISprite>().spriteName = "star";
                return root;
            };
        }

        /// <summary>The parts book's detail popup (made by CsDetailButton): CsDetail with its labels, the buy, upgrade and
        /// equip buttons (to CsDetail's wired handlers) and their disabled marks, the price; the purchase scripts the buy
        /// question's OK (CsDetailPartsBuy) starts; OK closes it.</summary>
        static GameObject PartsDetailPopup()
        {
            GameObject root = new GameObject("PartsDetailPopup");
            CsDetail d = root.AddComponent<CsDetail>();
            // The purchase scripts sit on the popup root next to CsDetail.
            root.AddComponent<PurchaseCard>();
            root.AddComponent<PurchasePart>();
            root.AddComponent<PurchasePet>();
            d.name = DetailLabel(root, "Panel2/Name").gameObject;
            d.LV = DetailLabel(root, "Panel2/Level").gameObject;
            d.LVLimit = DetailLabel(root, "Panel2/LevelLimit").gameObject;
            d.status1 = DetailLabel(root, "Panel2/Status1").gameObject;
            d.status2 = DetailLabel(root, "Panel2/Status2").gameObject;
            d.status3 = DetailLabel(root, "Panel2/Status3").gameObject;
            d.status4 = DetailLabel(root, "Panel2/Status4").gameObject;
            d.specialstatus1 = DetailLabel(root, "Panel2/Special1").gameObject;
            d.specialstatus2 = DetailLabel(root, "Panel2/Special2").gameObject;
            // The three enabled buttons send their handler names to the popup root. The Off
            // objects are only found and held, and get no components here.
            d._upgrade_btn_enable = DetailButton(root, "Panel1/UpgradeButton", "ButtonUpgradeClick");
            d._buy_btn_enable = DetailButton(root, "Panel1/BuyButton", "ButtonPurchaseClick");
            d._equip_btn_enable = DetailButton(root, "Panel1/EquipButton", "ButtonUseClick");
            d._upgrade_btn_disable = root.transform.Find("Panel1/UpgradeOff").gameObject;
            d._buy_btn_disable = root.transform.Find("Panel1/BuyOff").gameObject;
            d._equip_btn_disable = root.transform.Find("Panel1/EquipOff").gameObject;
            d.upgrade_la = DetailLabel(root, "Panel1/UpgradeButton/Label");
            d.buy_la = DetailLabel(root, "Panel1/BuyButton/Label");
            d.equip_la = DetailLabel(root, "Panel1/EquipButton/Label");
            d.upgrade_la2 = DetailLabel(root, "Panel1/UpgradeOff/Label");
            d.buy_la2 = DetailLabel(root, "Panel1/BuyOff/Label");
            d.equip_la2 = DetailLabel(root, "Panel1/EquipOff/Label");
            // OK has no target set, and its ButtonClick goes with CsPopupCloseButton on the same
            // object.
            GameObject ok = root.transform.Find("Panel1/OKButton").gameObject;
            ok.AddComponent<BoxCollider>();
            ok.AddComponent<UIButtonMessage>().functionName = "ButtonClick";
            ok.AddComponent<CsPopupCloseButton>();
            d.ok_la = DetailLabel(root, "Panel1/OKButton/Label");
            d.m_labetcost = DetailLabel(root, "Panel1/Cost");
            d.m_labelSaleInfo = DetailLabel(root, "Panel1/SaleInfo");
            // The gold and garnet sprites sit under the Cost label.
            d.gold_spr = root.transform.Find("Panel1/Cost/Gold").gameObject.AddComponent<UISprite>();
            d.gold_spr.spriteName = "gold";
            d.garnet_spr = root.transform.Find("Panel1/Cost/Garnet").gameObject.AddComponent<UISprite>();
            d.garnet_spr.spriteName = "garnet";
            // CsDetail holds the Panel2/Icon object.
            d._parent = root.transform.Find("Panel2/Icon").gameObject;
            return root;
        }

        /// <summary>
        /// Adds a UILabel to the child at path and returns that label.
        /// </summary>
        static UILabel DetailLabel(GameObject root, string path) { return root.transform.Find(path).gameObject.AddComponent<UILabel>(); }

        /// <summary>A detail popup button: its click sends method to the popup's CsDetail.</summary>
        static GameObject DetailButton(GameObject root, string path, string method)
        {
            GameObject b = root.transform.Find(path).gameObject;
            b.AddComponent<BoxCollider>();
            UIButtonMessage m = b.AddComponent<UIButtonMessage>();
            // The target is the popup root, where CsDetail sits, not the button.
            m.target = root;
            m.functionName = method;
            return b;
        }
    }
}
