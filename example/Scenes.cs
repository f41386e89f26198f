// The host's scene table: for each scene, its root objects with the game's scripts, the NGUI parts the
// scripts need, and the inspector values (Unity's scenes are not here). No game logic.
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public static void Register()
        {
            Driver.Scenes.Clear();
            Driver.Scenes["KakaoSplash"] = KakaoSplash;
            Driver.Scenes["Prologue"] = Prologue;
            Driver.Scenes["Intro"] = Intro;
        }

        /// <summary>An object at a path (made with its parents), with these components added.</summary>
        public static GameObject Make(string path, params Type[] components)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            GameObject root = null;
            foreach (GameObject go in Driver.Objects())
                if (go.name == parts[0] && go.transform.parent == null && parts.Length > 1) { root = go; break; }
            if (root == null) root = new GameObject(parts[0]);
            GameObject target = parts.Length > 1 ? root.transform.Find(parts[1]).gameObject : root;
            foreach (Type t in components) target.AddComponent(t);
            return target;
        }

        /// <summary>A button: clicking it sends ButtonClick (or the named method) to its own scripts, as the scene's UIButtonMessage does.</summary>
        public static GameObject Button(string path, Type script, string method = "ButtonClick")
        {
            GameObject go = script == null ? Make(path, typeof(BoxCollider)) : Make(path, script, typeof(BoxCollider));
            UIButtonMessage m = go.AddComponent<UIButtonMessage>();
            m.target = go;
            m.functionName = method;
            return go;
        }

        static void KakaoSplash()
        {
            GameObject logo = Make("UI Root (2D)/Camera/Anchor_Center/Logo", typeof(UISprite), typeof(CsKakaoSplash));
            logo.GetComponent<UISprite>().spriteName = "logo";
            TweenAlpha fade = logo.AddComponent<TweenAlpha>();
            fade.duration = 2f;
            fade.eventReceiver = logo;
            fade.callWhenFinished = "OnFinish";
        }

        /// <summary>Prologue holds the objects that live through every scene (GAME-FACTS 1.2), in the order their Awakes need.</summary>
        static void Prologue()
        {
            Make("GCMReciver", typeof(CsGCMReciver)).GetComponent<CsGCMReciver>().delayTime = 3f;
            Make("GlobalData", typeof(CsGlobalData), typeof(CsInGamePlayerData));
            Make("Option", typeof(Option), typeof(CsOptionSetting), typeof(CsFileReadWrite));
            Make("TableData", typeof(TableData), typeof(CsLoadingTableStage), typeof(CsLoadingTableSection),
                typeof(CsLoadingTableMobPos), typeof(CsLoadingTableMob), typeof(CsLoadingTableItem), typeof(CsLoadingTablePart),
                typeof(CsLoadingTablePartLevel), typeof(CsLoadingTableCharacterInfo), typeof(CsLoadingTableCharacterLevel),
                typeof(CsLoadingTableMission), typeof(CsLoadingTableNpcInfo), typeof(CsLoadingTableNpcParts));
            Make("Crayg", typeof(Crayg), typeof(CsTextPopup), typeof(CsBlocknText));
            Make("CCS", typeof(CCS), typeof(PurchaseGold), typeof(PurchaseMoneyPoint), typeof(CreatePayLoad),
                typeof(FriendInvite), typeof(CsBi), typeof(VerifyPayLoad));
            Make("CCS/SoundManagerSE", typeof(CsMenuSoundSE));
            Make("Prologue", typeof(PrologueManager), typeof(ResourcesDownLoad), typeof(CsLogo), typeof(tk2dSprite));
            Make("UI Root (2D)/Camera/Anchor_Center/Title", typeof(UISprite)).GetComponent<UISprite>().spriteName = "title";
        }

        static void Intro()
        {
            Make("Auth", typeof(Auth), typeof(CheckUUID), typeof(CheckName), typeof(CharacterList));
            Make("SceneManager", typeof(CsSceneManager), typeof(UserRecord), typeof(MissionList));
            Make("UI Root (2D)/Camera/Anchor_Center/Title", typeof(UISprite)).GetComponent<UISprite>().spriteName = "title";
        }
    }
}
