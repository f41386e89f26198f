// The host's tables for MainGame: the run (player, lands, mobs, bosses, items, the in-game UI).
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        const string GameHud = "UI Root (2D)/Camera/";

        /// <summary>A trigger collider with this tag, as the scene's hit boxes are.</summary>
        static GameObject HitBox(string path, string tag, Type collider, params Type[] scripts)
        {
            GameObject go = Make(path, scripts);
            go.tag = tag;
            ((Collider)go.AddComponent(collider)).isTrigger = true;
            return go;
        }

        /// <summary>MainGame: the player with its hit boxes, the land, background, camera and fade objects, the HUD labels
        /// and the touch, gun, booster, EMP, tag and pause buttons.</summary>
        static void MainGame()
        {
            // The player: the controller, its hit boxes (tags the mobs, items and lands compare) and the item magnet.
            GameObject player = Make("Player", typeof(CharacterController), typeof(CsPlayer));
            player.transform.position = new Vector3(0f, 0f, -1.8f);
            CharacterController controller = player.GetComponent<CharacterController>();
            controller.center = new Vector3(0f, 1f, 0f);
            controller.height = 2f;
            CsPlayer csPlayer = player.GetComponent<CsPlayer>();
            csPlayer.characterJump = 5f;
            csPlayer.characterdash = 8f;
            csPlayer.scrollSpeed = 0f;
            HitBox("Player/Body", "PLAYER", typeof(BoxCollider));
            HitBox("Player/JumpAttack", "JUMPATTACK", typeof(BoxCollider));
            HitBox("Player/ChoBody", "SPEEDSKILL", typeof(BoxCollider));
            HitBox("Player/EMPRange", "SPECIALBOOM", typeof(SphereCollider));
            HitBox("Player/DefaultAttack", "DEFAULTSKILL", typeof(CapsuleCollider)).GetComponent<Collider>().enabled = false;
            HitBox("Player/Magnet", "MAGNET", typeof(BoxCollider));
            HitBox("Player/LandDetect", "LANDDETECT", typeof(BoxCollider));
            Make("Player/Shadow");
            // The attack effects CsPlayer places and plays, one per weapon and combo.
            foreach (string effect in new[] { "Sword", "Dagger", "Fist", "Claw" })
            {
                Make("Player/" + effect + "Effect", typeof(tk2dAnimatedSprite), typeof(CsAttackEffect));
                Make("Player/" + effect + "ComboEffect", typeof(tk2dAnimatedSprite), typeof(CsAttackEffect));
            }

            // The managers: land and stage, HUD, dropped items, effects, the boss cut scene; the backgrounds.
            GameObject lands = Make("LandManager", typeof(CsLand), typeof(UIManager), typeof(CsInGameItem), typeof(EffectManager), typeof(CsCutScene));
            lands.GetComponent<UIManager>().UI = Make(GameHud.TrimEnd('/'));
            CsInGameItem drops = lands.GetComponent<CsInGameItem>();
            drops.items = new GameObject[11];
            string[] coins = { "Coin1", "Coin5", "Coin10", "Coin20", "Heal1", "Heal2", "Magnet", "Speed", "Attack1", "Attack2", "FeverCoin" };
            for (int i = 0; i < coins.Length; i++) drops.items[i] = Resources.Load("Prefabs/MainGame/" + coins[i]) as GameObject;
            lands.GetComponent<CsCutScene>().cutScene = Make(GameHud + "Anchor_Center/CutScene");
            lands.GetComponent<CsCutScene>().cutScene.SetActive(false);
            UIManager ui = lands.GetComponent<UIManager>();
            ui.operatortag = Make(GameHud + "Anchor_Center/Operator", typeof(BoxCollider));
            Make(GameHud + "Anchor_Center/Operator/Label", typeof(UILabel));
            ui.operatortag.SetActive(false);
            // The tutorial's prompts, hidden until UIManager shows one: a touch on it (CsTutoTouch) does the step's action.
            ui.touchjumpeffect = TutoPrompt("TutoJump");
            ui.touchatteffect = TutoPrompt("TutoAtt");
            ui.touchboostereffect = TutoPrompt("TutoBooster");
            ui.touchguneffect = TutoPrompt("TutoGun");
            ui.touchtageffect = TutoPrompt("TutoTag");
            Make("App", typeof(CsApp));

            GameObject backs = Make("BackManager", typeof(CsBack));
            backs.GetComponent<CsBack>().parentBack = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                backs.GetComponent<CsBack>().parentBack[i] = Make("Back" + i);
                Make("Back" + i + "/Back_New" + i);
                for (int n = 1; n <= 6; n++) Make("Back" + i + "/Back_Old" + i + "/Back" + n).SetActive(false);
            }

            // The ground under the start with its floor and the trigger that asks for the next land; one art set per
            // section (CsLand turns one on).
            Make("Land_Old");
            GroundOf(Make("Land01_00"));
            for (int n = 1; n <= 6; n++) Make("Land01_00/Land" + n).SetActive(false);

            // The camera (moved along the run by CsCameraMove) with the sound manager; the fades.
            Make("CameraManager", typeof(CsCameraMove));
            GameObject cam = Make("CameraManager/Main Camera", typeof(Camera));
            cam.tag = "MainCamera";
            cam.transform.localPosition = new Vector3(5f, 2.4f, -10f);
            Make("CameraManager/Main Camera/SoundManager", typeof(CsSound));
            Make("Fade", typeof(CsFade));
            Make("SkillFade");

            // The HUD: UIManager writes the score, goal, stage, distance and gold labels; the HP bar label has its script.
            Make(GameHud + "Anchor_TopCenter/HPBarLabel", typeof(UILabel), typeof(UIHP));

            // The touch area (left half jumps, right half attacks; the booster turns it off through CsPlayer.touchonoff) and the buttons.
            csPlayer.touchonoff = Make(GameHud + "Touch", typeof(BoxCollider), typeof(CsPlayerTouch));
            Button(GameHud + "Anchor_BottomRight/GunButton", null, "ButtonClick", typeof(UIGun));
            Button(GameHud + "Anchor_BottomRight/BoosterButton", null, "ButtonClick", typeof(UIBooster));
            Button(GameHud + "Anchor_BottomRight/EMPButton", null, "ButtonClick", typeof(UIEMP));
            Button(GameHud + "Anchor_BottomRight/TagButton", null, "ButtonClick", typeof(UITag));
            Button(GameHud + "Anchor_TopRight/PauseButton", null, "ButtonClick", typeof(UIPause));
        }

        static GameObject TutoPrompt(string name)
        {
            GameObject prompt = Button(GameHud + "Anchor_Center/" + name, null, "ButtonClick", typeof(CsTutoTouch));
            prompt.SetActive(false);
            return prompt;
        }

        /// <summary>A land's floor (solid, top at y 0, 37.5 wide around the land's x) and, at its start, the trigger for the next land.</summary>
        internal static void GroundOf(GameObject land)
        {
            BoxCollider floor = land.AddComponent<BoxCollider>();
            floor.center = new Vector3(0f, -0.5f, 0f);
            floor.size = new Vector3(37.5f, 1f, 4f);
            GameObject next = land.transform.Find("Next").gameObject;
            next.transform.localPosition = new Vector3(-18.75f, 0f, 0f);
            next.AddComponent<BoxCollider>().isTrigger = true;
            next.AddComponent<CsLandEach>();
        }
    }

    public static partial class Prefabs
    {
        static void RegisterMainGame()
        {
            // The robots, with the clips CsAnimation plays and the spine bone it mixes.
            string[] robots = { "elias", "leira", "varns", "nova" };
            string[] weapons = { "sword", "dagger", "fist", "claw" };
            for (int i = 0; i < 4; i++)
            {
                string name = robots[i], weapon = weapons[i];
                Driver.Prefabs["Prefabs/MainGame/" + name] = () =>
                {
                    GameObject robot = new GameObject(name);
                    Animation clips = robot.AddComponent<Animation>();
                    foreach (string clip in new[] { "_run_" + weapon, "_attack_" + weapon, "_jump", "_drop", "_attack_gun", "_damage", "_booster" })
                        clips.AddClip(new AnimationClip { name = name + clip, length = clip.StartsWith("_run") || clip == "_booster" ? 0.8f : 0.5f }, name + clip);
                    robot.transform.Find("Bip/Bip Pelvis/Bip Spine");
                    robot.AddComponent<CsAnimation>();
                    return robot;
                };
            }

            // The lands the tables name, each with its floor and next-land trigger.
            foreach (string land in new[] { "Land01_00", "Land01_01", "Land01_09", "Land01_21" })
            {
                string name = land;
                Driver.Prefabs["Prefabs/MainGame/" + name] = () =>
                {
                    GameObject go = new GameObject(name);
                    Scenes.GroundOf(go);
                    if (name == "Land01_09")
                    {
                        // The tutorial's step down and high ground: its jump steps wait for the runner to drop below y -2.8 and
                        // jump twice onto the high ground (the lower floor runs on under it: no walls here).
                        BoxCollider[] parts = { go.GetComponent<BoxCollider>(), go.AddComponent<BoxCollider>(), go.AddComponent<BoxCollider>() };
                        float[] left = { -18.75f, -8.75f, 1.25f }, right = { -8.75f, 18.75f, 18.75f }, top = { 0f, -3.2f, 0f };
                        for (int i = 0; i < 3; i++)
                        {
                            parts[i].center = new Vector3((left[i] + right[i]) / 2f, top[i] - 0.5f, 0f);
                            parts[i].size = new Vector3(right[i] - left[i], 1f, 4f);
                        }
                    }
                    return go;
                };
            }

            // The stage change strip: two pieces, each with its floor and the trigger CsLoadMapEach counts.
            Driver.Prefabs["Prefabs/MainGame/MidLand"] = () =>
            {
                GameObject go = new GameObject("MidLand", typeof(BoxCollider));
                go.GetComponent<BoxCollider>().center = new Vector3(0f, -0.5f, 0f);
                go.GetComponent<BoxCollider>().size = new Vector3(37.5f, 1f, 4f);
                GameObject next = go.transform.Find("Next").gameObject;
                next.AddComponent<BoxCollider>().isTrigger = true;
                next.AddComponent<CsLoadMapEach>();
                return go;
            };

            // The gun shots CsPlayer makes (CsBullet knows each by its name): bullets and lasers, the hit box the mobs
            // take as SPECIALSKILL (a laser's capsule is sized by CsBullet).
            foreach (string shot in new[] { "RifleBullet", "PistolBullet", "BazukaBullet", "PlasmaBullet", "RifleLazor", "PistolLazor", "BazukaLazor", "BlasterLazor" })
            {
                string name = shot;
                Driver.Prefabs["Prefabs/MainGame/" + name] = () =>
                {
                    GameObject go = new GameObject(name, typeof(CapsuleCollider), typeof(CsBullet));
                    go.tag = "SPECIALSKILL";
                    go.GetComponent<CapsuleCollider>().isTrigger = true;
                    return go;
                };
            }

            // The combo count over the player.
            Driver.Prefabs["Prefabs/MainGame/Combo"] = () =>
            {
                GameObject go = new GameObject("Combo", typeof(CsComboMessage));
                go.transform.Find("Num").gameObject.AddComponent<UILabel>();
                return go;
            };

            // The pause popup: resume (UIPause closes it), menu, restart.
            Driver.Prefabs["Prefabs/Lobby/PausePopup"] = () =>
            {
                GameObject go = new GameObject("PausePopup");
                string[] buttons = { "Panel1/ResumeButton", "Panel1/MenuButton", "Panel1/RestartButton" };
                Type[] scripts = { typeof(UIPause), typeof(UIMenu), typeof(UIRestart) };
                for (int i = 0; i < 3; i++)
                {
                    GameObject button = go.transform.Find(buttons[i]).gameObject;
                    button.AddComponent<BoxCollider>();
                    button.AddComponent<UIButtonMessage>().functionName = "ButtonClick";
                    button.AddComponent(scripts[i]);
                }
                return go;
            };

            // The bundles' contents, by the names the tables give: ground and air mobs, the trap, the item box; the
            // bosses (boss_mon). The fever mob is a prefab (fever_mon).
            Mob("1001", typeof(CsMobType1));
            Mob("1002", typeof(CsMobType3));
            Mob("1003", typeof(CsMobType4));
            Mob("1004", typeof(CsMobType5));
            Mob("3001", typeof(CsMobType2));
            Mob("4001", typeof(CsTrap));
            Mob("5001", typeof(CsItemBox));
            Mob("Prefabs/MainGame/9001", typeof(CsMobFiver));
            Type[] bosses = { typeof(CsBoss1), typeof(CsBoss2), typeof(CsBoss3), typeof(CsBoss4), typeof(CsBoss5), typeof(CsBoss6) };
            for (int i = 0; i < 6; i++) Mob("1000" + (i + 1), bosses[i]);
            for (int i = 2; i < 6; i++) Mob("1100" + (i + 1), bosses[i]);

            // The pickups a mob drops (CsInGameItem.items; the script knows the item by its name).
            foreach (string item in new[] { "Coin1", "Coin5", "Coin10", "Coin20", "Heal1", "Heal2", "Magnet", "Speed", "Attack1", "Attack2", "FeverCoin" })
            {
                string name = item;
                Driver.Prefabs["Prefabs/MainGame/" + name] = () =>
                {
                    GameObject go = new GameObject(name, typeof(CharacterController), typeof(BoxCollider), typeof(CsInGameItemFunction));
                    go.tag = name;
                    go.GetComponent<BoxCollider>().isTrigger = true;
                    return go;
                };
            }
        }

        /// <summary>A mob or boss: its controller and sprite, the attack box, body and shadow, and its scripts.</summary>
        static void Mob(string path, params Type[] scripts)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Driver.Prefabs[path] = () =>
            {
                GameObject mob = new GameObject(name, typeof(CharacterController), typeof(tk2dAnimatedSprite));
                mob.GetComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
                foreach (string part in new[] { "Att", "Body" })
                    mob.transform.Find(part).gameObject.AddComponent<BoxCollider>().isTrigger = true;
                mob.transform.Find("Shadow");
                foreach (Type t in scripts) mob.AddComponent(t);
                return mob;
            };
        }
    }
}
