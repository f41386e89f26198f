// The host's prefab table: the prefabs whose scripts or inspector values a job needs (Unity's prefabs
// are not here). Any other prefab is a blank placeholder made by the engine stand-in.
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        public static void Register()
        {
            Driver.Prefabs.Clear();
            Driver.Prefabs["Prefabs/Lobby/TextPopup"] = TextPopup;
            Driver.Prefabs["Prefabs/Lobby/BlacknText"] = BlacknText;
            RegisterMain();
            RegisterGarage();
            RegisterPartSetting();
            RegisterShop();
            RegisterPurchase();
            RegisterRun();
            RegisterMainGame();
            RegisterMail();
            RegisterSetting();
        }

        /// <summary>The message popup: OK sends ButtonClick to its own object, whose handler script CsTextPopup adds.</summary>
        static GameObject TextPopup()
        {
            GameObject root = new GameObject("TextPopup");
            foreach (string button in new[] { "Panel1/OKButton", "Panel1/CancelButton" })
            {
                GameObject b = root.transform.Find(button).gameObject;
                b.AddComponent<BoxCollider>();
                UIButtonMessage m = b.AddComponent<UIButtonMessage>();
                m.functionName = "ButtonClick";
            }
            root.transform.Find("Panel1/CancelButton").gameObject.AddComponent<CsPopupCloseButton>();
            root.transform.Find("Panel2/Text").gameObject.AddComponent<UILabel>();
            root.transform.Find("Panel2/TextNum").gameObject.AddComponent<UILabel>();
            foreach (string icon in new[] { "Panel1/IconGarnet", "Panel1/IconGold", "Panel1/IconCube" })
                root.transform.Find(icon).gameObject.SetActive(false);
            return root;
        }

        static GameObject BlacknText()
        {
            GameObject root = new GameObject("BlacknText");
            root.transform.Find("Panel2/Text").gameObject.AddComponent<UILabel>();
            root.transform.Find("Panel2/Loading").gameObject.AddComponent<UISprite>().spriteName = "loading";
            root.transform.Find("Panel1/Off").gameObject.AddComponent<BoxCollider>();
            return root;
        }
    }
}
