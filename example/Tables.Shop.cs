// The host's tables for Lobby(Shop): the robot catalogue, the lottery and the parts book.
using System;
using System.Collections.Generic;
using EngineHost;
using SimpleJSON;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        const string ShopCamera = "UI Root (2D)/Camera/";
        const string ShopTop = ShopCamera + "Anchor_TopLeft/";
        const string ShopLeft = ShopCamera + "Anchor_Left/";
        const string ShopCenter = ShopCamera + "Anchor_Center/";
        const string ShopRight = ShopCamera + "Anchor_Right/";

        /// <summary>Lobby(Shop): ShopManager with the catalogue (UserGachaInfo), the refresh (UserGachaRefresh), the lottery
        /// (PurchaseGacha) and its slot animations Gacha_{S,N}0&lt;1-8&gt;_Ani (CsUIFXManager; each ends in onAniEnd, the
        /// animation's event); the robot tabs with their disabled and connect marks; the eight slot names and their preview
        /// buttons S1-S4/N1-N4, the tooltip; the countdown, the special, normal and refresh buttons with their prices; the
        /// wallet; lobby, back, parts book, part setting and garage buttons; the parts book (PartsPopup) and, for its detail popup's
        /// upgrade (CsDetailUpgradeButton finds UpgradePart on "PartSettingManager"), an object of that name with UpgradePart.</summary>
        static void LobbyShop()
        {
            GameObject manager = Make("ShopManager", typeof(ShopManager), typeof(UserGachaInfo), typeof(UserGachaRefresh),
                typeof(PurchaseGacha), typeof(CsUIFXManager));
            ShopManager shop = manager.GetComponent<ShopManager>();

            // The robot tabs: the button, the mark shown while that robot is chosen and its link line.
            Type[] tabs = { typeof(UIEliasButton), typeof(UILeiraButton), typeof(UIVarnsButton), typeof(UINovaButton) };
            string[] robots = { "Elias", "Leira", "Varns", "Nova" };
            GameObject[] button = new GameObject[4], disable = new GameObject[4], connect = new GameObject[4];
            UILabel[] robotLabel = new UILabel[4];
            for (int i = 0; i < 4; i++)
            {
                button[i] = Button(ShopLeft + robots[i] + "Button", null, "ButtonClick", tabs[i]);
                robotLabel[i] = Label(ShopLeft + robots[i] + "Button/Label");
                disable[i] = Sprite(ShopLeft + robots[i] + "Disable", robots[i].ToLower() + "_selected");
                connect[i] = Sprite(ShopLeft + robots[i] + "Connect", "connect");
            }
            shop.eliasButton = button[0]; shop.leiraButton = button[1]; shop.varnsButton = button[2]; shop.novaButton = button[3];
            shop.eliasDisable = disable[0]; shop.leiraDisable = disable[1]; shop.varnsDisable = disable[2]; shop.novaDisable = disable[3];
            shop.eliasConnect = connect[0]; shop.leiraConnect = connect[1]; shop.varnsConnect = connect[2]; shop.novaConnect = connect[3];

            // The eight slots: the part names (ShopManager.ItemNameLabel) and a preview button on each (CsItemPreview reads its name).
            shop.itemList = Make(ShopCenter + "ItemList");
            for (int i = 1; i <= 4; i++)
            {
                Label(ShopCenter + "ItemList/SpecialItem" + i);
                Label(ShopCenter + "ItemList/NormalItem" + i);
                Button(ShopCenter + "ItemList/S" + i + "Button", null, "ButtonClick", typeof(CsItemPreview));
                Button(ShopCenter + "ItemList/N" + i + "Button", null, "ButtonClick", typeof(CsItemPreview));
            }

            // The item tooltip and its OK.
            shop.itemTooltip = Sprite(ShopCenter + "Tooltip", "tooltip");
            shop.itemTooltipNameLabel = Label(ShopCenter + "Tooltip/NameLabel").gameObject;
            shop.itemTooltipLabel = Label(ShopCenter + "Tooltip/StatusLabel").gameObject;
            shop.itemSpecialTooltipLabel = Label(ShopCenter + "Tooltip/SpecialLabel").gameObject;
            shop.itemTooltipOKButton = Button(ShopCenter + "Tooltip/OKButton", null, "ButtonClick", typeof(UIItemTooltipOKButton));
            UILabel tooltipOk = Label(ShopCenter + "Tooltip/OKButton/Label");

            // The lottery side: row captions, the countdown, the frames, the refresh, special and normal buttons and their prices.
            UILabel specialCaption = Label(ShopRight + "SpecialText");
            UILabel normalCaption = Label(ShopRight + "NormalText");
            shop.specialTextLabel = specialCaption.gameObject;
            shop.normalTextLabel = normalCaption.gameObject;
            shop.updateTimeLabel = Label(ShopRight + "UpdateTime").gameObject;
            shop.rightShop1 = Sprite(ShopRight + "Frame1", "shop_frame");
            shop.rightShop2 = Sprite(ShopRight + "Frame2", "shop_frame");
            shop.rightShop3 = Sprite(ShopRight + "Frame3", "shop_frame");
            shop.listUpdateButton = Button(ShopRight + "RefreshButton", null, "ButtonClick", typeof(CsGachaRefreshQuestion));
            shop.specialButton = Button(ShopRight + "SpecialButton", null, "ButtonClick", typeof(CsPurchaseGachaQuestion));
            shop.normalButton = Button(ShopRight + "NormalButton", null, "ButtonClick", typeof(CsPurchaseGachaQuestion));
            shop.garnetIcon1 = Sprite(ShopRight + "SpecialButton/Garnet", "garnet");
            GameObject specialPrice = Label(ShopRight + "SpecialButton/Price").gameObject;
            specialPrice.GetComponent<UILabel>().text = "10";
            shop.garnetLabel1 = specialPrice;
            shop.goldIcon = Sprite(ShopRight + "NormalButton/Gold", "gold");
            GameObject normalPrice = Label(ShopRight + "NormalButton/Price").gameObject;
            normalPrice.GetComponent<UILabel>().text = "2000";
            shop.goldLabel = normalPrice;
            shop.garnetIcon2 = Sprite(ShopRight + "RefreshButton/Garnet", "garnet");
            GameObject refreshPrice = Label(ShopRight + "RefreshButton/Price").gameObject;
            refreshPrice.GetComponent<UILabel>().text = "2";
            shop.garnetLabel2 = refreshPrice;
            shop.info_ShopObject = Make(ShopCenter + "InfoShop");
            shop.info_ShopObject.SetActive(false);

            // The won slot's animations (inactive until PlayItemGachaAnimation shows one).
            CsUIFXManager fx = manager.GetComponent<CsUIFXManager>();
            fx.la = new UILabel[0];
            foreach (string row in new[] { "S", "N" })
                for (int i = 1; i <= 8; i++)
                {
                    GameObject ani = Make(ShopCenter + "Gacha/Gacha_" + row + "0" + i + "_Ani", typeof(UISprite), typeof(Animation));
                    ani.GetComponent<UISprite>().spriteName = "gacha_slot";
                    ani.SetActive(false);
                    fx.m_listOB.Add(ani);
                }

            // The wallet; navigation: lobby, back, the parts book, part setting and the garage.
            Make(ShopCamera + "Anchor_Top/Garnet/Label", typeof(UILabel), typeof(CsLabelGarnet));
            Make(ShopCamera + "Anchor_Top/Gold/Label", typeof(UILabel), typeof(CsLabelGold));
            Button(ShopTop + "LobbyButton", null, "ButtonClick", typeof(UILobbyButton));
            Button(ShopTop + "BackButton", null, "ButtonClick", typeof(UIPrevButton));
            GameObject book = PartsPopup();
            Button(ShopTop + "PartsBookButton", null, "ButtonClick", typeof(CsPartsBookButton)).GetComponent<CsPartsBookButton>().partspopup = book;
            Button(ShopTop + "PartSettingButton", null, "ButtonClick", typeof(UIPartSettingButton)).GetComponent<UIPartSettingButton>()._la =
                Label(ShopTop + "PartSettingButton/Label");
            UILabel garage = Label(ShopTop + "GarageButton/Label");
            Button(ShopTop + "GarageButton", null, "ButtonClick", typeof(UIGarageButton)).GetComponent<UIGarageButton>().m_labelButtonName = garage;
            Make("PartSettingManager", typeof(UpgradePart));

            // la[0..14] (ShopManager.TextSet): tabs, row titles, buttons, the tooltip's OK, row captions, navigation.
            shop.la = new[]
            {
                robotLabel[0], Label(ShopCenter + "ItemList/SpecialTitle"), robotLabel[1], Label(ShopCenter + "ItemList/NormalTitle"),
                robotLabel[3], robotLabel[2], Label(ShopRight + "RefreshButton/Label"), Label(ShopRight + "SpecialButton/Label"),
                Label(ShopRight + "NormalButton/Label"), tooltipOk, specialCaption, normalCaption,
                Label(ShopTop + "LobbyButton/Label"), Label(ShopTop + "PartsBookButton/Label"), garage,
            };
        }

        /// <summary>The parts book (a root object "PartsPopup", hidden until its button opens it), with PartsBookManager: the
        /// robot buttons Elias, Leira, Varns, Nova and Common (CsPartsBookSelectChaButton, on each NotSelected, with the
        /// Selected mark); the part-type tabs Panel1/Character/Parts{Head,Body,Arms,Legs,Weapon,Gun} and
        /// Panel1/Etc/Parts{Card,Pet} (CsSelectPartButton); per robot and type the three parts (CsChangePartsImage renames
        /// Elias's codes to the robot's letter and names them), cards and pets: each a detail button named by its part code
        /// (CsDetailButton); the cards carry their names, the pets get theirs from CsChangePartsImage; the owned and equipped
        /// marks Cover/Cover1 by code suffix; the close button. Any lobby with a parts book can call it.</summary>
        static GameObject PartsPopup()
        {
            GameObject root = Make("PartsPopup", typeof(PartsBookManager));
            PartsBookManager book = root.GetComponent<PartsBookManager>();
            const string p = "PartsPopup/Panel1/";
            List<UILabel> la = new List<UILabel>();

            // Every robot's and the shared parts, by type, from the table the scripts read.
            Dictionary<string, List<string>> codes = new Dictionary<string, List<string>>();
            Dictionary<string, string> names = new Dictionary<string, string>();
            JSONNode groups = JSON.Parse(((TextAsset)Resources.Load("Data/PartItemTable")).text)["dicPartItemTable"];
            for (int g = 0; g < groups.Count; g++)
                for (int i = 0; i < groups[g]["ListPartItem"].Count; i++)
                {
                    JSONNode row = groups[g]["ListPartItem"][i];
                    string key = (string)row["CharacterCode"] + (string)row["PartType"];
                    if (!codes.ContainsKey(key)) codes[key] = new List<string>();
                    codes[key].Add(row["PartCode"]);
                    names[(string)row["PartCode"]] = row["PartName"];
                }
            UIAtlas atlas = Make("PartsAtlas", typeof(UIAtlas)).GetComponent<UIAtlas>();
            foreach (List<string> list in codes.Values)
                foreach (string code in list) atlas.spriteNames.Add(code + "_icon");

            string[] robots = { "Elias", "Leira", "Varns", "Nova", "Common" };
            PartBookSelectCharacter[] who = { PartBookSelectCharacter.Elias, PartBookSelectCharacter.Leira, PartBookSelectCharacter.Varns,
                PartBookSelectCharacter.NOVA, PartBookSelectCharacter.Common };
            for (int r = 0; r < robots.Length; r++)
            {
                CsPartsBookSelectChaButton b = Button(p + robots[r] + "/NotSelected", null, "ButtonClick", typeof(CsPartsBookSelectChaButton))
                    .GetComponent<CsPartsBookSelectChaButton>();
                b.BookManager = book;
                b.SelectCharacter = who[r];
                b.DefaultPartType = r < 4 ? "C" : "Y";
                la.Add(Label(p + robots[r] + "/NotSelected/Label"));
                Sprite(p + robots[r] + "/Selected", "book_selected");
                la.Add(Label(p + robots[r] + "/Selected/Label"));
            }

            // The type tabs in la order (head, body, arms, legs, weapon, gun, card, pet) and each robot's three parts of each type.
            string[] tabs = { "Character/PartsHead", "Character/PartsBody", "Character/PartsArms", "Character/PartsLegs",
                "Character/PartsWeapon", "Character/PartsGun", "Etc/PartsCard", "Etc/PartsPet" };
            string[] types = { "C", "D", "E", "F", "A", "B", "Y", "Z" };
            for (int t = 0; t < tabs.Length; t++)
            {
                CsSelectPartButton tab = Button(p + tabs[t] + "/NotSelected", null, "ButtonClick", typeof(CsSelectPartButton)).GetComponent<CsSelectPartButton>();
                tab.strSelectPartType = types[t];
                tab.BookManager = book;
                la.Add(Label(p + tabs[t] + "/NotSelected/Label"));
                Sprite(p + tabs[t] + "/Selected", "tab_selected");
                la.Add(Label(p + tabs[t] + "/Selected/Label"));
                if (t < 6)
                    for (int r = 0; r < 4; r++)
                    {
                        string panel = p + robots[r] + "/" + tabs[t].Substring("Character/".Length) + "Image";
                        CsChangePartsImage image = Make(panel, typeof(CsChangePartsImage)).GetComponent<CsChangePartsImage>();
                        image.atlas1 = atlas;
                        image.atlas2 = atlas;
                        image.before = "A";
                        image.after = "ABCD".Substring(r, 1);
                        foreach (string code in codes["A0000" + types[t]]) DetailIcon(panel + "/" + code);
                        image.gameObject.SetActive(false);
                    }
                else
                {
                    string list = p + tabs[t] + "/" + (types[t] == "Y" ? "Card" : "Pet");
                    foreach (string code in codes["Z0000" + types[t]]) DetailIcon(list + "/" + code).text = types[t] == "Y" ? names[code] : "";
                    if (types[t] == "Z")
                    {
                        CsChangePartsImage pets = Make(list, typeof(CsChangePartsImage)).GetComponent<CsChangePartsImage>();
                        pets.atlas1 = atlas;
                        pets.atlas2 = atlas;
                        pets.before = "Z";
                        pets.after = "Z";
                    }
                }
            }
            foreach (string cover in new[] { "Cover", "Cover1" })
                foreach (string suffix in new[] { "A00", "B00", "C00", "D00", "E00", "F00", "G00", "H00", "I00", "J00", "Z00",
                    "A10", "A20", "A30", "A40", "B10", "B20", "B30", "B40", "C10", "C20", "C30", "C40" })
                    Sprite(p + cover + "/" + suffix, cover == "Cover" ? "owned" : "equipped").SetActive(false);

            // Close: hides the book (CsPartsPopupCloseButton) and resets its type (PartsBookManager.ClosePopup).
            GameObject close = Button(p + "CloseButton", null, "ButtonClick", typeof(CsPartsPopupCloseButton));
            UIButtonMessage reset = close.AddComponent<UIButtonMessage>();
            reset.target = root;
            reset.functionName = "ClosePopup";
            la.Add(Label(p + "CloseButton/Label"));
            book.la = la.ToArray();
            root.SetActive(false);
            return root;
        }

        /// <summary>A part's button in the book: named by its code, its icon and its name label; a click opens its detail.</summary>
        static UILabel DetailIcon(string path)
        {
            Button(path, null, "ButtonClick", typeof(CsDetailButton));
            Sprite(path + "/Background", "icon");
            return Label(path + "/Label");
        }

    }

    public static partial class Prefabs
    {
        /// <summary>The shop's prefabs: the lottery's result popup.</summary>
        static void RegisterShop()
        {
            Driver.Prefabs["Prefabs/Lobby/GachaPopup"] = GachaPopup;
        }

        /// <summary>The lottery's result (CsTextPopup.GachaPopup): the message, the "new part" animation Panel1/Ani, the OK
        /// button whose handler CsTextPopup adds; the won part's icon is put under it. Layer Popup.</summary>
        static GameObject GachaPopup()
        {
            GameObject root = new GameObject("GachaPopup");
            root.layer = LayerMask.NameToLayer("Popup");
            Label(root, "Panel2/Text");
            Sprite(root, "Panel1/Ani", "gacha_new");
            Label(root, "Panel1/OKButton/Label").text = "OK";
            Click(root, "Panel1/OKButton");
            return root;
        }
    }
}
