// The host's tables for Lobby(Garage): the robots, buying and choosing them.
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        const string GarageBottom = "UI Root (2D)/Camera/Anchor_BottomCenter/";

        /// <summary>Lobby(Garage): GarageManager with the purchase and choice scripts, a robot panel each (CsCharLabel finds its
        /// labels), the buy/select/relay buttons, the price, the marks GarageManager shows and hides, and the touch area to browse.</summary>
        static void LobbyGarage()
        {
            // The robot panels come first: CsCharLabel's Start fetches its objects before GarageManager's Start calls Text().
            GameObject[] panels = new GameObject[4];
            string[] robots = { "elias", "leira", "varns", "nova" };
            for (int i = 0; i < robots.Length; i++)
            {
                string p = GarageBottom + robots[i] + "Text";
                Make(p + "/LevelLabel", typeof(UILabel));
                Make(p + "/ExpLabel", typeof(UILabel));
                Make(p + "/StatusLabel", typeof(UILabel));
                Make(p + "/ExpSlider", typeof(UISlider));
                panels[i] = Make(p, typeof(CsCharLabel));
            }
            GameObject open = Button(GarageBottom + "OpenButton", null, "ButtonClick", typeof(CsOpenCloseButton));
            Make(GarageBottom + "OpenButton/StatusText", typeof(UILabel));
            CsOpenCloseButton openClose = open.GetComponent<CsOpenCloseButton>();
            openClose.openText = Make(GarageBottom + "OpenButton/OpenText", typeof(UILabel));
            openClose.closeText = Make(GarageBottom + "OpenButton/CloseText", typeof(UILabel));
            openClose.closeText.SetActive(false);

            GameObject manager = Make("GarageManager", typeof(GarageManager), typeof(PurchaseCharacter), typeof(SelectCharacter), typeof(SelectRelay));
            GarageManager garage = manager.GetComponent<GarageManager>();
            garage.eliasText = panels[0];
            garage.leiraText = panels[1];
            garage.varnsText = panels[2];
            garage.novaText = panels[3];
            garage.charBuyButton = Button(GarageBottom + "BuyButton", null, "ButtonClick", typeof(CsCharBuyQuestion));
            garage.charselectButton = Button(GarageBottom + "SelectButton", null, "ButtonClick", typeof(CsSelectCharQuestion));
            garage.relayselectButton = Button(GarageBottom + "RelayButton", null, "ButtonClick", typeof(CsSelectRelayQuestion));
            garage.cost = Make(GarageBottom + "Cost");
            Make(GarageBottom + "Cost/Label", typeof(UILabel));
            garage.lockIcon = Sprite(GarageBottom + "LockIcon", "lock");
            garage.charSelected = Sprite(GarageBottom + "SelectButton/Selected", "selected");
            garage.relaySelected = Sprite(GarageBottom + "RelayButton/Selected", "selected");
            garage.relayDeactivate = Sprite(GarageBottom + "RelayButton/Deactivate", "deactivate");
            garage.partSettingButton = Button(GarageBottom + "PartSettingButton", null, "ButtonClick", typeof(UIPartSettingButton));
            Button(GarageBottom + "StartButton", null, "ButtonClick", typeof(UIStartButton));
            Button("UI Root (2D)/Camera/Anchor_TopLeft/LobbyButton", null, "ButtonClick", typeof(UILobbyButton));
            Button("UI Root (2D)/Camera/Anchor_TopLeft/BackButton", null, "ButtonClick", typeof(UIPrevButton));
            garage.info_GarageObject = Make("UI Root (2D)/Camera/Anchor_Center/InfoGarage");
            garage.info_GarageObject.SetActive(false);

            // la[0..8]: open/close captions, title, lobby, part setting, start, select, relay, buy.
            garage.la = new[]
            {
                openClose.openText.GetComponent<UILabel>(), openClose.closeText.GetComponent<UILabel>(),
                Label("UI Root (2D)/Camera/Anchor_TopCenter/Title"), Label("UI Root (2D)/Camera/Anchor_TopLeft/LobbyButton/Label"),
                Label(GarageBottom + "PartSettingButton/Label"), Label(GarageBottom + "StartButton/Label"),
                Label(GarageBottom + "SelectButton/Label"), Label(GarageBottom + "RelayButton/Label"), Label(GarageBottom + "BuyButton/Label"),
            };

            // Press and drag over the robots: CsPlayerChangeTouch turns to the next or previous one.
            Make("UI Root (2D)/Camera/TouchArea", typeof(BoxCollider), typeof(CsPlayerChangeTouch));
        }

    }

    public static partial class Prefabs
    {
        /// <summary>The four garage robots: a root and a same-named child with CsPartsChangeGarage (the model the parts fit on).</summary>
        static void RegisterGarage()
        {
            foreach (string robot in new[] { "elias", "leira", "varns", "nova" })
            {
                string name = robot;
                Driver.Prefabs["Prefabs/Lobby/" + name] = () =>
                {
                    GameObject root = new GameObject(name);
                    root.transform.Find(name).gameObject.AddComponent<CsPartsChangeGarage>();
                    return root;
                };
            }
        }
    }
}
