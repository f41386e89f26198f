// The host's tables for Lobby(Mail) and Lobby(Friend): the mailbox with its rows, the friend invites,
// and the prefabs of a mail row and a friend row.
using System;
using System.Reflection;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// These paths start at the same root name as the other scenes, so Make reuses one UI root
        /// for the whole scene.
        /// </summary>
        const string MailCamera = "UI Root (2D)/Camera/";

        /// <summary>The wallet at the top of a lobby: garnets, gold, cubes (five icons and the time to the next cube).</summary>
        static void WalletLabels()
        {
            Make(MailCamera + "Anchor_Top/Garnet/Label", typeof(UILabel), typeof(CsLabelGarnet));
            Make(MailCamera + "Anchor_Top/Gold/Label", typeof(UILabel), typeof(CsLabelGold));
            CsLabelCube cube = Make(MailCamera + "Anchor_Top/Cube/Label", typeof(UILabel), typeof(CsLabelCube)).GetComponent<CsLabelCube>();
            GameObject[] icons = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                // The icons are named "1" to "5": i = 0 gives ".../Cube/1".
                icons[i] = Make(MailCamera + "Anchor_Top/Cube/" + (i + 1), typeof(UISprite));
                icons[i].GetComponent<UISprite>().spriteName = "cube";
            }
            // The icons are assigned to cube1 through cube5 in name order.
            cube.cube1 = icons[0]; cube.cube2 = icons[1]; cube.cube3 = icons[2]; cube.cube4 = icons[3]; cube.cube5 = icons[4];
        }

        /// <summary>Lobby(Mail): MailManager (the list from PostList, receiving by ReceivePost), the rows' grid, the all-receive, lobby and back buttons.</summary>
        static void LobbyMail()
        {
            // MailManager, PostList and ReceivePost share one object.
            GameObject manager = Make("MailManager", typeof(MailManager), typeof(PostList), typeof(ReceivePost));
            MailManager mail = manager.GetComponent<MailManager>();
            mail.clipUIGrid = Make(MailCamera + "Anchor_Center/MailPanel/Grid", typeof(UIGrid));
            mail.noMailLabel = Make(MailCamera + "Anchor_Center/MailPanel/NoMailLabel", typeof(UILabel));
            // The row array starts empty.
            mail.mail = new GameObject[0];
            // Five labels in a fixed order: the all-receive, lobby and close button captions, then
            // the no-mail label, then the info label. The fourth entry is the same UILabel that
            // noMailLabel holds.
            mail.la = new[]
            {
                Make(MailCamera + "Anchor_BottomRight/AllRecieveButton/Label", typeof(UILabel)).GetComponent<UILabel>(),
                Make(MailCamera + "Anchor_TopLeft/LobbyButton/Label", typeof(UILabel)).GetComponent<UILabel>(),
                Make(MailCamera + "Anchor_TopRight/CloseButton/Label", typeof(UILabel)).GetComponent<UILabel>(),
                mail.noMailLabel.GetComponent<UILabel>(),
                Make(MailCamera + "Anchor_Bottom/InfoLabel", typeof(UILabel)).GetComponent<UILabel>(),
            };
            // With no target, each of these buttons sends ButtonClick to its own object, where the
            // script passed with it sits.
            Button(MailCamera + "Anchor_BottomRight/AllRecieveButton", null, "ButtonClick", typeof(CsAllRecieveQuestion));
            Button(MailCamera + "Anchor_TopLeft/LobbyButton", null, "ButtonClick", typeof(UILobbyButton));
            Button(MailCamera + "Anchor_TopRight/CloseButton", null, "ButtonClick", typeof(UIPrevButton));
            // The wallet paths under Anchor_Top land in the same UI root.
            WalletLabels();
        }

        /// <summary>Lobby(Friend): FriendManager with its scroll list of friend rows (its Load adds none), the invite count,
        /// the invite rewards, one friend row in the grid, the lobby and back buttons.</summary>
        static void LobbyFriend()
        {
            const string panel = MailCamera + "Anchor_Center/FriendPanel/";
            // FriendManager and the scroll list share one object, and both are wired to the same
            // grid below.
            GameObject manager = Make("FriendManager", typeof(FriendManager), typeof(UIScrollViewBarManager));
            GameObject grid = Make(panel + "Grid", typeof(UIGrid));
            UIScrollViewBarManager list = manager.GetComponent<UIScrollViewBarManager>();
            list.mUIGrid = grid.GetComponent<UIGrid>();
            // The field is non-public, so it is set by reflection, and the name string must match
            // the field exactly. The value is the key that RegisterMail gives FriendItem.
            typeof(UIScrollViewBarManager).GetField("scrollBarPrefabName", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(list, "Prefabs/Lobby/FriendItem");

            FriendManager friends = manager.GetComponent<FriendManager>();
            friends.m_Grid = grid.GetComponent<UIGrid>();
            friends.m_lableInviteCount = Make(MailCamera + "Anchor_Top/InviteCountLabel", typeof(UILabel)).GetComponent<UILabel>();
            friends.m_lableNotification = Make(panel + "NotificationLabel", typeof(UILabel)).GetComponent<UILabel>();
            string[] labels =
            {
                "Anchor_TopRight/CloseButton/Label", "Anchor_Top/InfoLabel", "Anchor_TopLeft/LobbyButton/Label",
                "Anchor_Bottom/Reward/5", "Anchor_Bottom/Reward/10", "Anchor_Bottom/Reward/20", "Anchor_Bottom/Reward/30",
                "Anchor_Bottom/Reward/40", "Anchor_Bottom/Reward/Title", "Anchor_Bottom/Reward/5/Gift", "Anchor_Bottom/Reward/10/Gift",
                "Anchor_Bottom/Reward/20/Gift", "Anchor_Bottom/Reward/30/Gift", "Anchor_Bottom/Reward/40/Gift",
            };
            // Fourteen labels are made in array order. For example, "Anchor_Bottom/Reward/10/Gift"
            // is index 10.
            friends.la = Array.ConvertAll(labels, l => Make(MailCamera + l, typeof(UILabel)).GetComponent<UILabel>());
            Button(MailCamera + "Anchor_TopLeft/LobbyButton", null, "ButtonClick", typeof(UILobbyButton));
            Button(MailCamera + "Anchor_TopRight/CloseButton", null, "ButtonClick", typeof(UIPrevButton));

            // One row is made directly and placed in the grid by setting its parent.
            Prefabs.FriendItem().transform.parent = grid.transform;
            WalletLabels();
        }
    }

    public static partial class Prefabs
    {
        static void RegisterMail()
        {
            // The keys are resource paths, and the FriendItem key is the one LobbyFriend writes
            // into the scroll list.
            Driver.Prefabs["Prefabs/Lobby/Mail"] = Mail;
            Driver.Prefabs["Prefabs/Lobby/FriendItem"] = FriendItem;
        }

        /// <summary>A mail row: sender, the item icon with its amount for each item code, the fixed labels,
        /// the comment, the days left and the receive button (UIRecieveButton).</summary>
        static GameObject Mail()
        {
            GameObject root = new GameObject("Mail");
            // Each child is reached by Transform.Find on the new root, and gets only the
            // components the row reads.
            root.transform.Find("Name").gameObject.AddComponent<UILabel>();
            // Eleven item codes. Each names a child whose sprite is the lowercase code, so "DA000"
            // shows "da000", and each has an AmountLabel child.
            string[] icons = { "Garnet", "Gold", "Cube", "DA000", "DB000", "DC000", "DD000", "DE000", "DF000", "DG000", "DG100" };
            foreach (string icon in icons)
            {
                root.transform.Find(icon).gameObject.AddComponent<UISprite>().spriteName = icon.ToLowerInvariant();
                root.transform.Find(icon + "/AmountLabel").gameObject.AddComponent<UILabel>();
            }
            // The fixed labels include "get" under the receive button, which is set up next.
            foreach (string label in new[] { "7", "add", "Dear", "Text", "Date", "RecieveButton/get" })
                root.transform.Find(label).gameObject.AddComponent<UILabel>();
            GameObject receive = root.transform.Find("RecieveButton").gameObject;
            receive.AddComponent<UIRecieveButton>();
            receive.AddComponent<BoxCollider>();
            // Unlike Button, this sets no target. UIRecieveButton and the collider sit on the same
            // object.
            receive.AddComponent<UIButtonMessage>().functionName = "ButtonClick";
            return root;
        }

        /// <summary>A friend row: the friend's id and profile picture, the invite button (OnInvite to the row), the blocked and already-invited marks.</summary>
        internal static GameObject FriendItem()
        {
            GameObject root = new GameObject("FriendItem");
            // CsItemFriend sits on the row root, which the invite button targets below.
            CsItemFriend row = root.AddComponent<CsItemFriend>();
            root.AddComponent<UIScrollViewBarMessage>();
            row.m_labelInfo = root.transform.Find("NameLabel").gameObject.AddComponent<UILabel>();
            root.transform.Find("Profile").gameObject.AddComponent<UITexture>();
            GameObject invite = root.transform.Find("InviteButton").gameObject;
            row.m_InviteButton = invite.AddComponent<UIButton>();
            invite.AddComponent<BoxCollider>();
            UIButtonMessage m = invite.AddComponent<UIButtonMessage>();
            // The target is the row root, not the button, so OnInvite reaches CsItemFriend.
            m.target = root;
            m.functionName = "OnInvite";
            row.m_obBlockSprite = root.transform.Find("BlockSprite").gameObject;
            row.m_obBlockSprite.AddComponent<UISprite>().spriteName = "block";
            row.m_obAlreadyInvite = root.transform.Find("AlreadyInvite").gameObject;
            row.m_obAlreadyInvite.AddComponent<UISprite>().spriteName = "invited";
            // Two labels: the invite button's caption and the already-invited mark's caption.
            row.la = new[]
            {
                invite.transform.Find("Label").gameObject.AddComponent<UILabel>(),
                row.m_obAlreadyInvite.transform.Find("Label").gameObject.AddComponent<UILabel>(),
            };
            // Both marks are hidden only after their sprites and labels are added, so a new row
            // shows neither.
            row.m_obBlockSprite.SetActive(false);
            row.m_obAlreadyInvite.SetActive(false);
            return root;
        }
    }
}
