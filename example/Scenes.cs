// The host's scene table: for each scene, its root objects with the game's scripts, the NGUI parts the
// scripts need, and the inspector values (Unity's scenes are not here). No game logic.
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Maps each scene name to the method that builds it, and these names are the keys for
        /// Driver.Scenes. Clearing first means a repeat Register keeps only these entries.
        /// RegisterTools runs after the table is filled.
        /// </summary>
        public static void Register()
        {
            Driver.Scenes.Clear();
            Driver.Scenes["KakaoSplash"] = KakaoSplash;
            Driver.Scenes["Prologue"] = Prologue;
            Driver.Scenes["Intro"] = Intro;
            Driver.Scenes["Lobby(Main)"] = LobbyMain;
            Driver.Scenes["Lobby(Garage)"] = LobbyGarage;
            Driver.Scenes["Lobby(PartSetting)"] = LobbyPartSetting;
            Driver.Scenes["Lobby(Shop)"] = LobbyShop;
            Driver.Scenes["Lobby(GameStart)"] = LobbyGameStart;
            Driver.Scenes["GameLoad"] = GameLoad;
            Driver.Scenes["MainGame"] = MainGame;
            Driver.Scenes["GameResult"] = GameResult;
            Driver.Scenes["Lobby(Mail)"] = LobbyMail;
            Driver.Scenes["Lobby(Friend)"] = LobbyFriend;
            Driver.Scenes["Lobby(Setting)"] = LobbySetting;
            RegisterTools();
        }

        /// <summary>An object at a path (made with its parents), with these components added.</summary>
        public static GameObject Make(string path, params Type[] components)
        {
            // Splits only at the first slash: "CCS/SoundManagerSE" gives "CCS" and
            // "SoundManagerSE", and a deeper remainder stays whole for Transform.Find.
            string[] parts = path.Split(new[] { '/' }, 2);
            GameObject root = null;
            foreach (GameObject go in Driver.Objects())
                if (go.name == parts[0] && go.transform.parent == null && parts.Length > 1) { root = go; break; }
            if (root == null) root = new GameObject(parts[0]);
            // The target is found below the shared root by Transform.Find on the rest of the path,
            // so every "UI Root (2D)/..." path in a scene ends up under one root.
            GameObject target = parts.Length > 1 ? root.transform.Find(parts[1]).gameObject : root;
            // Components are added in the order they are passed.
            foreach (Type t in components) target.AddComponent(t);
            return target;
        }

        /// <summary>A label at a path, on an object with these scripts.</summary>
        public static UILabel Label(string path, params Type[] scripts) { return Make(path, scripts).GetComponent<UILabel>(); }

        /// <summary>A sprite at a path, showing the named sprite.</summary>
        public static GameObject Sprite(string path, string sprite)
        {
            GameObject go = Make(path, typeof(UISprite));
            go.GetComponent<UISprite>().spriteName = sprite;
            return go;
        }

        /// <summary>A button whose click sends method to target (its own object when null), as the scene's UIButtonMessage does.</summary>
        public static GameObject Button(string path, GameObject target = null, string method = "ButtonClick", params Type[] scripts)
        {
            GameObject go = Make(path, scripts);
            // Gives the button an enabled collider, so the click command's touch checks pass.
            go.AddComponent<BoxCollider>();
            UIButtonMessage m = go.AddComponent<UIButtonMessage>();
            // With no target given, the message goes to the button's own object, which carries the
            // scripts passed in.
            m.target = target ?? go;
            m.functionName = method;
            return go;
        }

        static void KakaoSplash()
        {
            // The logo carries both its sprite and CsKakaoSplash. The fade tween on it names the
            // logo as its receiver, so OnFinish goes to the logo's scripts when the 2-second tween
            // ends.
            GameObject logo = Make("UI Root (2D)/Camera/Anchor_Center/Logo", typeof(UISprite), typeof(CsKakaoSplash));
            logo.GetComponent<UISprite>().spriteName = "logo";
            TweenAlpha fade = logo.AddComponent<TweenAlpha>();
            fade.duration = 2f;
            fade.eventReceiver = logo;
            fade.callWhenFinished = "OnFinish";
        }

        /// <summary>Prologue holds the objects that live through every scene, in the order their Awakes need.</summary>
        static void Prologue()
        {
            // GCMReciver gets a delayTime of 3.
            Make("GCMReciver", typeof(CsGCMReciver)).GetComponent<CsGCMReciver>().delayTime = 3f;
            Make("GlobalData", typeof(CsGlobalData), typeof(CsInGamePlayerData));
            Make("Option", typeof(Option), typeof(CsOptionSetting), typeof(CsFileReadWrite));
            Make("TableData", typeof(TableData), typeof(CsLoadingTableStage), typeof(CsLoadingTableSection),
                typeof(CsLoadingTableMobPos), typeof(CsLoadingTableMob), typeof(CsLoadingTableItem), typeof(CsLoadingTablePart),
                typeof(CsLoadingTablePartLevel), typeof(CsLoadingTableCharacterInfo), typeof(CsLoadingTableCharacterLevel),
                typeof(CsLoadingTableMission), typeof(CsLoadingTableNpcInfo), typeof(CsLoadingTableNpcParts));
            Make("Crayg", typeof(Crayg), typeof(CsTextPopup), typeof(CsBlocknText));
            Make("CCS", typeof(CCS), typeof(PurchaseGold), typeof(PurchaseMoneyPoint), typeof(PurchasePlayPoint), typeof(CreatePayLoad),
                typeof(FriendInvite), typeof(CsBi), typeof(VerifyPayLoad));
            // Make reuses the CCS root made on the line above, because it is parentless and this
            // path has two parts. The sound manager therefore becomes a child of CCS, not a new
            // root.
            Make("CCS/SoundManagerSE", typeof(CsMenuSoundSE));
            Make("Prologue", typeof(PrologueManager), typeof(ResourcesDownLoad), typeof(CsLogo), typeof(tk2dSprite));
            Make("UI Root (2D)/Camera/Anchor_Center/Title", typeof(UISprite)).GetComponent<UISprite>().spriteName = "title";
        }

        /// <summary>
        /// A shared prefix that ends in a slash, so a name can be appended directly.
        /// </summary>
        const string Center = "UI Root (2D)/Camera/Anchor_Center/";

        /// <summary>Intro: the login objects (Auth with the UUID, name and roster checks; the scene manager with the record and missions), the key exchange, the terms popup and the login buttons.</summary>
        static void Intro()
        {
            Make("Index", typeof(Index));
            // The UUID, name and roster checks all sit on one Auth object, so CheckName can be
            // taken from it below.
            GameObject auth = Make("Auth", typeof(Auth), typeof(CheckUUID), typeof(CheckName), typeof(CharacterList));
            Make("SceneManager", typeof(CsSceneManager), typeof(UserRecord), typeof(MissionList));
            Make(Center + "Title", typeof(UISprite)).GetComponent<UISprite>().spriteName = "title";

            CheckName name = auth.GetComponent<CheckName>();
            name.login_obj = Make(Center + "NickWindow");
            name.login_content = Make(Center + "NickWindow/Content", typeof(UILabel)).GetComponent<UILabel>();
            name.login_name = Make(Center + "NickWindow/Input/Label", typeof(UILabel)).GetComponent<UILabel>();
            // The OK button sends LoginWindow to Auth. CheckName holds the UILabel on the button's
            // Label child, not the button itself.
            name.login_ok = Button(Center + "NickWindow/OKButton", auth, "LoginWindow").transform.Find("Label").gameObject.AddComponent<UILabel>();

            GameObject login = Make(Center + "Login", typeof(CsLogIn));
            GameObject terms = Make(Center + "ConditionsPopup", typeof(CsConditionsPopup));
            CsConditionsPopup popup = terms.GetComponent<CsConditionsPopup>();
            popup.m_obReciveTarget = login;
            // The OK button also gets a UIButton and the two check buttons get UISprites, and the
            // popup holds these components. All five popup buttons send to the popup's own object.
            popup.ButtonOK = Button(Center + "ConditionsPopup/OKButton", terms, "OnConditionOKButton", typeof(UIButton)).GetComponent<UIButton>();
            popup.spCondition = Button(Center + "ConditionsPopup/ConditionCheck", terms, "OnConditionCheckButton", typeof(UISprite)).GetComponent<UISprite>();
            popup.spPrivate = Button(Center + "ConditionsPopup/PrivateCheck", terms, "OnPrivateCheckButton", typeof(UISprite)).GetComponent<UISprite>();
            Button(Center + "ConditionsPopup/ConditionWWW", terms, "OnConditionWWWButton");
            Button(Center + "ConditionsPopup/PrivateWWW", terms, "OnPrivateWWWButton");
            // The guest and login buttons send OnGuestPopup and OnLogin to the Login object. Its
            // CsLogIn also holds the terms popup.
            CsLogIn buttons = login.GetComponent<CsLogIn>();
            buttons.m_obCondition = terms;
            buttons.ButtonGuest = Button(Center + "Login/ButtonGuest", login, "OnGuestPopup");
            buttons.ButtonLogin = Button(Center + "Login/ButtonLogin", login, "OnLogin");
        }
    
    }
}
