// The host's tables for the gold, cube and garnet purchase popups.
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        static void RegisterPurchase()
        {
            Driver.Prefabs["Prefabs/Lobby/GoldPurchasePopup"] = GoldPurchasePopup;
            Driver.Prefabs["Prefabs/Lobby/CubePurchasePopup"] = CubePurchasePopup;
            Driver.Prefabs["Prefabs/Lobby/GarnetPurchasePopup"] = GarnetPurchasePopup;
        }

        /// <summary>A button of a purchase popup: its click sends ButtonClick to its own object, which carries the scripts.</summary>
        static GameObject PurchaseButton(GameObject root, string path, params Type[] scripts)
        {
            GameObject b = root.transform.Find(path).gameObject;
            b.AddComponent<BoxCollider>();
            b.AddComponent<UIButtonMessage>().functionName = "ButtonClick";
            foreach (Type t in scripts) b.AddComponent(t);
            return b;
        }

        /// <summary>The tabs to the other two purchase popups and the close button.</summary>
        static void PurchaseTabs(GameObject root, string tab1, Type open1, string tab2, Type open2)
        {
            PurchaseButton(root, "Panel1/" + tab1, open1);
            PurchaseButton(root, "Panel1/" + tab2, open2);
            PurchaseButton(root, "Panel1/CloseButton", typeof(CsPopupCloseButton));
        }

        /// <summary>Six gold packs: the button's object name (GoldButton1-6) is the pack CsGoldBuyQuestion asks about.</summary>
        static GameObject GoldPurchasePopup()
        {
            GameObject root = new GameObject("GoldPurchasePopup");
            for (int i = 1; i <= 6; i++) PurchaseButton(root, "Panel1/GoldButton" + i, typeof(CsGoldBuyQuestion));
            PurchaseTabs(root, "GarnetTab", typeof(CsGarnetPurchasePopupOpen), "CubeTab", typeof(CsCubePurchasePopupOpen));
            return root;
        }

        /// <summary>Six cube packs: the button's object name (CubeButton1-6) is the pack CsCubeBuyQuestion asks about.</summary>
        static GameObject CubePurchasePopup()
        {
            GameObject root = new GameObject("CubePurchasePopup");
            for (int i = 1; i <= 6; i++) PurchaseButton(root, "Panel1/CubeButton" + i, typeof(CsCubeBuyQuestion));
            PurchaseTabs(root, "GarnetTab", typeof(CsGarnetPurchasePopupOpen), "GoldTab", typeof(CsGoldPurchasePopupOpen));
            return root;
        }

        /// <summary>Six garnet packs (CsGarnetBuyQuestion with code and count, child Price) named GarnetButton1-6 as
        /// CsVIPButton finds them, and Panel1/VIP with CsVIPInfo: grade labels, slider, five benefit pages, page buttons.</summary>
        static GameObject GarnetPurchasePopup()
        {
            GameObject root = new GameObject("GarnetPurchasePopup");
            string[] codes = { "AA000", "AB000", "AC000", "AD000", "AE000", "AF000" };
            int[] counts = { 20, 55, 115, 360, 650, 1500 };
            for (int i = 0; i < 6; i++)
            {
                GameObject b = PurchaseButton(root, "Panel1/GarnetButton" + (i + 1), typeof(CsGarnetBuyQuestion));
                b.transform.Find("Price").gameObject.AddComponent<UILabel>();
                b.GetComponent<CsGarnetBuyQuestion>().m_strItemCode = codes[i];
                b.GetComponent<CsGarnetBuyQuestion>().m_iItemCount = counts[i];
            }
            PurchaseTabs(root, "GoldTab", typeof(CsGoldPurchasePopupOpen), "CubeTab", typeof(CsCubePurchasePopupOpen));

            const string vip = "Panel1/VIP/";
            foreach (string label in new[] { "VIPLevel", "VIPPoint", "VIPNextLevel", "VIPNextPoint", "FinalLevel" })
                root.transform.Find(vip + label).gameObject.AddComponent<UILabel>();
            root.transform.Find(vip + "Slider").gameObject.AddComponent<UISlider>();
            GameObject[] page = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                page[i] = root.transform.Find(vip + "Page" + (i + 2)).gameObject;
                foreach (string label in new[] { "VIP", "Label1", "Label2", "Label3", "Label1Content", "Label2Content", "Label3Content", "Notice" })
                    page[i].transform.Find(label).gameObject.AddComponent<UILabel>();
                page[i].SetActive(false);
            }
            PurchaseButton(root, vip + "BenefitButton", typeof(CsVIPButton));
            PurchaseButton(root, vip + "BenefittedButton", typeof(CsVIPButton));
            PurchaseButton(root, vip + "LeftButton", typeof(CsVIPLeftButton));
            PurchaseButton(root, vip + "RightButton", typeof(CsVIPRightButton));
            foreach (string b in new[] { "BenefittedButton", "LeftButton", "RightButton" })
                root.transform.Find(vip + b).gameObject.SetActive(false);

            CsVIPInfo info = root.transform.Find("Panel1/VIP").gameObject.AddComponent<CsVIPInfo>();
            info.page = page;
            info.finallevel = root.transform.Find(vip + "FinalLevel").gameObject;
            // The captions CsVIPInfo.TextSet writes, in its order: the three tabs, the close button, the VIP texts and buttons.
            string[] captions = { "Panel1/GarnetTab/Label", "Panel1/GoldTab/Label", "Panel1/CubeTab/Label", "Panel1/CloseButton/Label",
                vip + "Text", vip + "VIPText", vip + "BenefitButton/Label", vip + "BenefittedButton/Label" };
            info.la = new UILabel[captions.Length];
            for (int i = 0; i < captions.Length; i++)
                info.la[i] = root.transform.Find(captions[i]).gameObject.AddComponent<UILabel>();
            return root;
        }
    }
}
