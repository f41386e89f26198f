/*
 * Builds the pre-battle setup screen: it shows the player's robot, pet and card, the stock of
 * eight consumable items, and a selectable assist friend, and writes the choices into the shared
 * CsInGamePlayerData object for the next scene. Start reads the table and global-data components,
 * spawns the models and sets the first item as shown. UpdateNpcCharacter fills the playFriend list
 * from the NPC, character and part tables and sets bUpdateNpcData. Only after that can LeftFriend
 * and RightFriend step friendcount through the list, copying the chosen entry into slot 4 of the
 * player's stat arrays through SettingFriend. Update refreshes item counts every frame and starts
 * the tutorial coroutine once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameStartManager : MonoBehaviour {
    /// <summary>
    /// Item table found on the "TableData" object in Start; Update and Start index its item_name,
    /// tooltip and gold_cost arrays in parallel.
    /// </summary>
    CsLoadingTableItem csLoadingTableItem;
    /// <summary>
    /// Shared player state on the "GlobalData" object; nearly every method reads or writes its
    /// classPlayer and classPlayerItem.
    /// </summary>
    CsInGamePlayerData csInGamePlayerData;
    GameObject player;
    /// <summary>
    /// Keeps the last spawned pet instance so a later PetLoad can destroy it before spawning
    /// another.
    /// </summary>
    GameObject pet;
    /// <summary>
    /// Keeps the last spawned card instance, for the same reason as pet.
    /// </summary>
    GameObject card;

    public GameObject info_GameStartgObject;

    public GameObject item1point;   //item 선택 마크.
    public GameObject item2point;
    public GameObject item1;    //item button.
    public GameObject item2;
    public GameObject item3;
    public GameObject item4;
    public GameObject item5;
    public GameObject item6;
    public GameObject item7;
    public GameObject item8;

    public GameObject currentChar;  //current, relay character label
    public GameObject relayChar;
    UILabel currentCharLabel;
    UILabel relayCharLabel;

    public UILabel item1Label;      // item 갖고있는 수량
    public UILabel item2Label;
    public UILabel item3Label;
    public UILabel item4Label;
    public UILabel item5Label;
    public UILabel item6Label;
    public UILabel item7Label;
    public UILabel item8Label;

    public GameObject itemName;     //item setting.    
    public GameObject itemTooltip;
    public GameObject itemPrice;

    public UILabel itemNameLabel;
    public UILabel itemTooltipLabel;
    public UILabel itemPriceLabel;
    public UILabel empty_label;

    /// <summary>
    /// Item code of the item shown at start; Start sets it to "DA000", matching the item table's
    /// entry 0 used for the first ItemLabel call.
    /// </summary>
    public string selectItem;

    public GameObject friendChar;   //friend setting.
    public GameObject friendUI;
    public GameObject friendNo;
    public GameObject friendLV;
    public GameObject friendName;
    UILabel friendLVLabel;
    UILabel friendnameLabel;

    /// <summary>
    /// Index into playFriend for the friend shown, or the "no friend" position: -1 when reached by
    /// LeftFriend, playFriend.Count when reached by RightFriend.
    /// </summary>
    public int friendcount = 0;
    /// <summary>
    /// Filled by UpdateNpcCharacter; SettingFriend and PlayFriend index it with friendcount.
    /// </summary>
    public List<PlayFriend> playFriend = new List<PlayFriend>();
    /// <summary>
    /// True while a friend entry is shown, false while the "no friend" position is shown.
    /// </summary>
    [HideInInspector]
    public bool friendLoad;

    public bool onlyItemReload = false;

    public GameObject operatortag;
    public bool tutoStop = false;
    /// <summary>
    /// Step counter for the Operator coroutine; step 2 shows the final tutorial line.
    /// </summary>
    private int tutoCount;
    UILabel operatorTalk;

    public GameObject startbt;
    public GameObject touch;

    /// <summary>
    /// Makes sure Update starts the Operator coroutine only once per scene load.
    /// </summary>
    bool oneTimeCheck;

    /// <summary>
    /// Both GameObject.Find calls must succeed before anything else runs, since every later step
    /// reads these two components.
    /// </summary>
    void Start () {
        csLoadingTableItem = GameObject.Find("TableData").GetComponent<CsLoadingTableItem>();
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();

        //게임 로딩 하기전 화면을 표시할 화면을 저장.
        csInGamePlayerData.classPlayer.prevscenenum = csInGamePlayerData.classPlayer.currentscenenum;
		// The copy above has to come first, or the scene number held before this screen would be
		// overwritten.
		csInGamePlayerData.classPlayer.currentscenenum = 5;

        Debug.Log("ready chardata : " + csInGamePlayerData.classPlayer.hp [0]);

        // Models are spawned before the item UI is set up; CharacterLoad also writes both robot
        // labels.
        CharacterLoad();
        PetLoad();
        CardLoad();

        item1point.SetActive(false);    //item 선택.
        item2point.SetActive(false);

        // Only the first item button starts with its cover active, matching selectItem and the
        // entry-0 text shown below.
        item1.transform.FindChild ("SelectCover").gameObject.SetActive (true);   // item button 설정. 
        item2.transform.FindChild ("SelectCover").gameObject.SetActive (false);
        item3.transform.FindChild ("SelectCover").gameObject.SetActive (false);
        item4.transform.FindChild ("SelectCover").gameObject.SetActive (false);
        item5.transform.FindChild ("SelectCover").gameObject.SetActive (false);
        item6.transform.FindChild ("SelectCover").gameObject.SetActive (false);
        item7.transform.FindChild ("SelectCover").gameObject.SetActive (false);
        item8.transform.FindChild ("SelectCover").gameObject.SetActive (false);

        // The count labels are looked up here, so ItemShow, which Update calls every frame, can
        // only run after Start.
        item1Label = item1.transform.FindChild("CountLabel").GetComponent<UILabel> ();
        item2Label = item2.transform.FindChild("CountLabel").GetComponent<UILabel> ();
        item3Label = item3.transform.FindChild("CountLabel").GetComponent<UILabel> ();
        item4Label = item4.transform.FindChild("CountLabel").GetComponent<UILabel> ();
        item5Label = item5.transform.FindChild("CountLabel").GetComponent<UILabel> ();
        item6Label = item6.transform.FindChild("CountLabel").GetComponent<UILabel> ();
        item7Label = item7.transform.FindChild("CountLabel").GetComponent<UILabel> ();
        item8Label = item8.transform.FindChild("CountLabel").GetComponent<UILabel> ();

        selectItem = "DA000";
        // Index 0 of each table array describes the first item, "DA000".
        ItemLabel (csLoadingTableItem.item.item_name [0], csLoadingTableItem.item.tooltip [0], csLoadingTableItem.item.gold_cost [0]);

        friendcount = 0;
        friendLoad = true;

        // -1 means no boost item is chosen; SettingBooster writes 0 and SettingEMP writes 1.
        csInGamePlayerData.classPlayer.boostitem = -1;
        onlyItemReload = false;

        // info_gamestart is cleared right after the info panel is shown, so the panel appears once
        // until something sets the flag again.
        if(csInGamePlayerData.classPlayer.info_gamestart){
            info_GameStartgObject.SetActive(true);
            csInGamePlayerData.classPlayer.info_gamestart = false;
        }
        oneTimeCheck = true;
        TextSet();
	}

    /// <summary>
    /// Writes fixed text into the inspector-assigned la array; it reads indices 0 through 8, so the
    /// array needs at least nine labels.
    /// </summary>
    void TextSet(){
        la [0].text = "助推";
		la [1].text = "购买道具";
		la [2].text = "普通";
		la [3].text = "挑选朋友";
		la [4].text = "购买";
		la [5].text = "大厅";
		la [6].text = "机器人设置";
		la [7].text = "进入";
		la [8].text = "进入";
		empty_label.text = "没有所选机器人。";
	}

    /// <summary>
    /// Runs each frame: item counts and the description of entry itemnum are rewritten every frame,
    /// so any change to the inventory or itemnum shows up on the next frame.
    /// </summary>
    void Update(){
        ItemShow(true);
        // itemnum must stay within the item table arrays, since all three are indexed with it.
        ItemLabel (csLoadingTableItem.item.item_name [itemnum], csLoadingTableItem.item.tooltip[itemnum], csLoadingTableItem.item.gold_cost[itemnum]);

        // The tutorial coroutine starts only in tutorial mode at menuTuto step 2, and oneTimeCheck
        // keeps it from starting again on later frames; starting it by name lets
        // StopCoroutine("Operator") end it.
        if (csInGamePlayerData.classPlayer.isTuto) {
			if(csInGamePlayerData.classPlayer.menuTuto == 2) {
				if(oneTimeCheck) {
					oneTimeCheck = false;
					StartCoroutine ("Operator");
				}
			}
		}
    }

    /// <summary>
    /// Picks the lobby prefab from currentChar 0 to 3; any other value leaves player unassigned for
    /// the Instantiate call at the end.
    /// </summary>
    void CharacterLoad(){
        if (csInGamePlayerData.classPlayer.currentChar == 0) {
			player = Resources.Load ("Prefabs/Lobby/elias") as GameObject;
		} else if (csInGamePlayerData.classPlayer.currentChar == 1) {
			player = Resources.Load ("Prefabs/Lobby/leira") as GameObject;
		} else if (csInGamePlayerData.classPlayer.currentChar == 2) {
			player = Resources.Load ("Prefabs/Lobby/varns") as GameObject;
		} else if (csInGamePlayerData.classPlayer.currentChar == 3) {
			player = Resources.Load ("Prefabs/Lobby/nova") as GameObject;
		}
		csInGamePlayerData.UpdatePartCode ();

        currentCharLabel = currentChar.GetComponent<UILabel> ();
        relayCharLabel = relayChar.GetComponent<UILabel>();

        // The same 0-to-3 index chooses the display name; a value outside that range leaves the
        // string null, so only the level part appears in the label.
        string currentcharstr = null;
        switch (csInGamePlayerData.classPlayer.currentChar) {
		case 0:
			currentcharstr = "埃利亚斯";
			break;
		case 1:
			currentcharstr = "雷拉";
			break;
		case 2:
			currentcharstr = "万斯";
			break;
		case 3:
			currentcharstr = "诺瓦";
			break;
		}

        string relaycharstr = null;
        switch (csInGamePlayerData.classPlayer.relayChar) {
        case 0:
			relaycharstr = "埃利亚斯";
			break;
		case 1:
			relaycharstr = "雷拉";
			break;
		case 2:
			relaycharstr = "万斯";
			break;
		case 3:
			relaycharstr = "诺瓦";
			break;
        }

        // Levels are read from classPlayer.level at the current and relay robot indexes, so both
        // indexes must be valid for that array.
        currentCharLabel.text = "选择基本机器人 : Lv." + csInGamePlayerData.classPlayer.level [csInGamePlayerData.classPlayer.currentChar].ToString () + " " + currentcharstr;
        relayCharLabel.text = "接力机器人 : Lv."+ csInGamePlayerData.classPlayer.level [csInGamePlayerData.classPlayer.relayChar].ToString () + " " + relaycharstr;

		// The model is placed at a fixed world position and is not stored, so nothing in this
		// class removes it later.
		Instantiate (player, new Vector3 (-0.1f, -2.4f, 7f), Quaternion.identity);
    }

    /// <summary>
    /// Spawns the pet prefab named by classPlayer.pet from "Prefabs/Lobby/"; an empty name spawns
    /// nothing and leaves any earlier pet in place.
    /// </summary>
    void PetLoad(){
        if (csInGamePlayerData.classPlayer.pet != string.Empty) {
			// pet is null on the first call, so nothing is destroyed; later calls replace the old
			// instance, so only one pet model exists at a time.
			if (pet != null) {
				Destroy (pet);
			}
			pet = Instantiate (Resources.Load ("Prefabs/Lobby/" + csInGamePlayerData.classPlayer.pet), new Vector3 (0.5f, -0.75f, 0f), Quaternion.identity) as GameObject;
		} 
    }

    /// <summary>
    /// Same pattern as PetLoad for the card icon from "Prefabs/PartIcon/", with an empty card code
    /// spawning nothing.
    /// </summary>
    void CardLoad(){
        if (csInGamePlayerData.classPlayer.card != string.Empty) {
			if (card != null) {
				Destroy (card);
			}
			card = Instantiate (Resources.Load ("Prefabs/PartIcon/" + csInGamePlayerData.classPlayer.card), new Vector3 (0.6f, 1.81f, 0f), Quaternion.identity) as GameObject;
			// The icon is scaled down and its four star children are hidden, so only the card
			// image shows on this screen.
			card.transform.localScale = new Vector3 (0.0034f, 0.0034f, 0.0034f);
			card.transform.FindChild ("Star1").gameObject.SetActive (false);
			card.transform.FindChild ("Star2").gameObject.SetActive (false);
			card.transform.FindChild ("Star3").gameObject.SetActive (false);
			card.transform.FindChild ("Star4").gameObject.SetActive (false);

		} 
    }

    /// <summary>
    /// Rebuilds all eight count labels from classPlayerItem each time it runs.
    /// </summary>
    public void ItemShow(bool flag){
        // Labels are reset to "0" first, so an item with no inventory entry shows zero and not a
        // stale count.
        item1Label.text = "0";
        item2Label.text = "0";
        item3Label.text = "0";
        item4Label.text = "0";
        item5Label.text = "0";
        item6Label.text = "0";
        item7Label.text = "0";
        item8Label.text = "0";

		// Each entry is matched against the eight fixed codes; if a code appears twice, the later
		// entry's count is the one shown.
		for (int i = 0; i < csInGamePlayerData.classPlayerItem.Count; i++) {
			if (csInGamePlayerData.classPlayerItem [i].itemcode == "DA000") {
				item1Label.text = csInGamePlayerData.classPlayerItem [i].itemcount.ToString();
			}
			if (csInGamePlayerData.classPlayerItem [i].itemcode == "DB000") {
				item2Label.text = csInGamePlayerData.classPlayerItem [i].itemcount.ToString();
			}
			if (csInGamePlayerData.classPlayerItem [i].itemcode == "DC000") {
				item3Label.text = csInGamePlayerData.classPlayerItem [i].itemcount.ToString();
			}
			if (csInGamePlayerData.classPlayerItem [i].itemcode == "DD000") {
				item4Label.text = csInGamePlayerData.classPlayerItem [i].itemcount.ToString();
			}
			if (csInGamePlayerData.classPlayerItem [i].itemcode == "DE000") {
				item5Label.text = csInGamePlayerData.classPlayerItem [i].itemcount.ToString();
			}
			if (csInGamePlayerData.classPlayerItem [i].itemcode == "DF000") {
				item6Label.text = csInGamePlayerData.classPlayerItem [i].itemcount.ToString();
			}
			if (csInGamePlayerData.classPlayerItem [i].itemcode == "DG000") {
				item7Label.text = csInGamePlayerData.classPlayerItem [i].itemcount.ToString();
			}
			if (csInGamePlayerData.classPlayerItem [i].itemcode == "DG100") {
				item8Label.text = csInGamePlayerData.classPlayerItem [i].itemcount.ToString();
			}
		}
    }

    /// <summary>
    /// Fills the name, tooltip and price labels; the three GetComponent lookups repeat on every
    /// call, including the per-frame call from Update.
    /// </summary>
    public void ItemLabel(string name, string tooltip, int price){
        itemNameLabel = itemName.GetComponent<UILabel> ();
        itemTooltipLabel = itemTooltip.GetComponent<UILabel> ();
        itemPriceLabel = itemPrice.GetComponent<UILabel> ();

        itemNameLabel.text = name;
        itemTooltipLabel.text = tooltip;
        // "N0" rounds to no decimals and adds group separators for the current culture, so 1500
        // shows as "1,500" under an English culture.
        itemPriceLabel.text = price.ToString ("N0");
    }

    /// <summary>
    /// Selects the "DA000" item as the boost for the run, but only if the player holds at least
    /// one.
    /// </summary>
    public void SettingBooster(){
        for (int i = 0; i < csInGamePlayerData.classPlayerItem.Count; i++) {
			if (csInGamePlayerData.classPlayerItem [i].itemcode == "DA000") {
				// With stock, the first marker is shown, the second hidden, and boostitem set to
				// 0; the break stops the search at the first "DA000" entry.
				if (csInGamePlayerData.classPlayerItem [i].itemcount > 0){
					item1point.SetActive (true);
					item2point.SetActive (false);
					csInGamePlayerData.classPlayer.boostitem = 0;
					break;
				}
				// Without stock, only the marker is hidden and boostitem keeps its earlier value;
				// if there is no "DA000" entry at all, nothing changes.
				if(csInGamePlayerData.classPlayerItem [i].itemcount <=0) {
					item1point.SetActive (false);
					break;
				} 
			} 
		}
    }

    /// <summary>
    /// Mirror of SettingBooster for code "DB000": with stock it shows the second marker, hides the
    /// first and sets boostitem to 1, so only one of the two can be marked at once.
    /// </summary>
    public void SettingEMP(){
        for (int i = 0; i < csInGamePlayerData.classPlayerItem.Count; i++) {
			if (csInGamePlayerData.classPlayerItem [i].itemcode == "DB000") {
				if (csInGamePlayerData.classPlayerItem [i].itemcount > 0){
					item1point.SetActive (false);
					item2point.SetActive (true);
					csInGamePlayerData.classPlayer.boostitem = 1;
					break;
				}
				if(csInGamePlayerData.classPlayerItem [i].itemcount <=0) {
					item2point.SetActive (false);
					break;
				}
			}
		}
    }

    /// <summary>
    /// Shows playFriend[num] on the friend panel; num must be a valid index, so LeftFriend and
    /// RightFriend call it only after moving friendcount onto a list entry.
    /// </summary>
    public void PlayFriend(int num){

        friendLVLabel = friendLV.GetComponent<UILabel> ();
        friendnameLabel = friendName.GetComponent<UILabel> ();

		// The level label carries both the level, formatted with "N0", and friendname.
		friendLVLabel.text = "Lv."+playFriend [num].friendlevel.ToString ("N0") + " " + playFriend [num].friendname;
        StartCoroutine (CsUtil.SetProfileImage (friendUI, string.Empty));
		// The label named for the name shows friendid, which UpdateNpcCharacter fills from the NPC
		// table's ChaName.
		friendnameLabel.text = playFriend [num].friendid;


        // All four robot models are hidden first, so exactly one is visible after the switch when
        // friendcode matches, and none when it does not.
        friendChar.transform.FindChild ("elias").gameObject.SetActive (false);
		friendChar.transform.FindChild ("leira").gameObject.SetActive (false);
		friendChar.transform.FindChild ("varns").gameObject.SetActive (false);
		friendChar.transform.FindChild ("nova").gameObject.SetActive (false);

        Debug.Log ("playFriend[num].friendcode === " + playFriend [num].friendcode);

        // Codes "A0000" to "D0000" map to the four child models by name.
        switch (playFriend [num].friendcode) {
		case "A0000":
			friendChar.transform.FindChild ("elias").gameObject.SetActive (true);
			break;
		case "B0000":
			friendChar.transform.FindChild ("leira").gameObject.SetActive (true);
			break;
		case "C0000":
			friendChar.transform.FindChild ("varns").gameObject.SetActive (true);
			break;
		case "D0000":
			friendChar.transform.FindChild ("nova").gameObject.SetActive (true);
			break;
		}
    }

    /// <summary>
    /// Clears the assist selection: hides every friend model, empties the friend ID and sets
    /// friendnum to 0; the stats already copied into slot 4 are left as they were.
    /// </summary>
    public void NoFriend(){
        friendChar.transform.FindChild ("elias").gameObject.SetActive (false);
		friendChar.transform.FindChild ("leira").gameObject.SetActive (false);
		friendChar.transform.FindChild ("varns").gameObject.SetActive (false);
		friendChar.transform.FindChild ("nova").gameObject.SetActive (false);

        // strFiendID is the field SettingFriend fills from friendid, so clearing it here undoes
        // that part of a selection.
        csInGamePlayerData.classPlayer.strFiendID = string.Empty;
        csInGamePlayerData.classPlayer.friendnum = 0;
    }


    /// <summary>
    /// Moves the selection one step left, cycling through the list plus one "no friend" position at
    /// -1.
    /// </summary>
    public void LeftFriend(){

        // Browsing is blocked until UpdateNpcCharacter has finished filling playFriend.
        if( bUpdateNpcData == false )
        {
            return;
        }

        // From any index above 0, step to the previous friend, show the friend widgets and copy
        // its data into slot 4.
        if (friendcount > 0) {
			friendUI.transform.FindChild ("AssistFriend").gameObject.SetActive(true);//true
			friendUI.transform.FindChild ("FriendLVLabel").gameObject.SetActive(true);//true
			friendUI.transform.FindChild ("FriendnameLabel").gameObject.SetActive(true);//true
			friendUI.transform.FindChild ("Texture").gameObject.SetActive(true);//true
            friendcount--;

			//false
			friendUI.transform.FindChild("NoFriend").gameObject.SetActive(false);
			friendUI.transform.FindChild("NoMachine").gameObject.SetActive(false);

            friendLoad = true;

            SettingFriend (friendcount);
            PlayFriend(friendcount);
		} else if (friendcount == 0) {
			friendUI.transform.FindChild("AssistFriend").gameObject.SetActive(false);//false
			friendUI.transform.FindChild("FriendLVLabel").gameObject.SetActive(false);//false
			friendUI.transform.FindChild("FriendnameLabel").gameObject.SetActive(false);//false
			friendUI.transform.FindChild("Texture").gameObject.SetActive(false);//false
            friendcount--;

			//true
			friendUI.transform.FindChild("NoFriend").gameObject.SetActive(true);
			friendUI.transform.FindChild("NoMachine").gameObject.SetActive(true);

            friendLoad = false;
            NoFriend();
        } 
        else {

            // From -1 the selection wraps to the last friend; with three friends, Left from -1
            // gives index 2.
            friendUI.transform.FindChild("AssistFriend").gameObject.SetActive(true);//true
            friendUI.transform.FindChild("FriendLVLabel").gameObject.SetActive(true);//true
            friendUI.transform.FindChild("FriendnameLabel").gameObject.SetActive(true);//true
            friendUI.transform.FindChild("Texture").gameObject.SetActive(true);//true

			// This branch needs a non-empty list, since the resulting index is used with
			// SettingFriend and PlayFriend.
			friendcount = playFriend.Count - 1;

			//false
			friendUI.transform.FindChild("NoFriend").gameObject.SetActive(false);
			friendUI.transform.FindChild("NoMachine").gameObject.SetActive(false);

			friendLoad = true;

			SettingFriend (friendcount);
			PlayFriend(friendcount);
		}

    }

    /// <summary>
    /// Moves the selection one step right; the "no friend" position on this side is
    /// playFriend.Count.
    /// </summary>
    public void RightFriend(){
        
        if( bUpdateNpcData == false )
        {
            return;
        }

		// Below the last index: step to the next friend, show it and copy its data into slot 4.
		if (friendcount < playFriend.Count-1) {
			friendUI.transform.FindChild ("AssistFriend").gameObject.SetActive(true);//true
			friendUI.transform.FindChild ("FriendLVLabel").gameObject.SetActive(true);//true
			friendUI.transform.FindChild ("FriendnameLabel").gameObject.SetActive(true);//true
			friendUI.transform.FindChild ("Texture").gameObject.SetActive(true);//true
			friendcount++;

			//false
			friendUI.transform.FindChild("NoFriend").gameObject.SetActive(false);
			friendUI.transform.FindChild("NoMachine").gameObject.SetActive(false);

			friendLoad = true;

			SettingFriend (friendcount);
			PlayFriend(friendcount);
		} else if (friendcount < playFriend.Count) {
			friendUI.transform.FindChild("AssistFriend").gameObject.SetActive(false);//false
			friendUI.transform.FindChild("FriendLVLabel").gameObject.SetActive(false);//false
			friendUI.transform.FindChild("FriendnameLabel").gameObject.SetActive(false);//false
			friendUI.transform.FindChild("Texture").gameObject.SetActive(false);//false
			friendcount++;

			//true
			friendUI.transform.FindChild("NoFriend").gameObject.SetActive(true);
			friendUI.transform.FindChild("NoMachine").gameObject.SetActive(true);


			friendLoad = false;
			NoFriend();
		} else {
			// From Count or beyond the selection wraps to 0; with three friends, Right from 3
			// gives 0.
			friendUI.transform.FindChild("AssistFriend").gameObject.SetActive(true);//true
			friendUI.transform.FindChild("FriendLVLabel").gameObject.SetActive(true);//true
			friendUI.transform.FindChild("FriendnameLabel").gameObject.SetActive(true);//true
			friendUI.transform.FindChild("Texture").gameObject.SetActive(true);//true
			friendcount = 0;

			//false
			friendUI.transform.FindChild("NoFriend").gameObject.SetActive(false);
			friendUI.transform.FindChild("NoMachine").gameObject.SetActive(false);

			friendLoad = true;

			SettingFriend (friendcount);
			PlayFriend(friendcount);
		}

    }

    /// <summary>
    /// Copies playFriend[count] into slot 4 of the player's per-robot arrays, the slot read for the
    /// assist robot.
    /// </summary>
    public void SettingFriend(int count){
        // Part indices 0 to 5 are read as weapon, gun, head, body, arms and legs, so each entry
        // needs at least six parts in that order.
        csInGamePlayerData.classPlayer.weapon [4] = playFriend [count].playFriendPart [0].partcode;
		csInGamePlayerData.classPlayer.gun [4] = playFriend [count].playFriendPart [1].partcode;
		csInGamePlayerData.classPlayer.head [4] = playFriend [count].playFriendPart [2].partcode;
		csInGamePlayerData.classPlayer.body [4] = playFriend [count].playFriendPart [3].partcode;
		csInGamePlayerData.classPlayer.arms [4] = playFriend [count].playFriendPart [4].partcode;
		csInGamePlayerData.classPlayer.legs [4] = playFriend [count].playFriendPart [5].partcode;
		// The friend's character code is written at the friendChar index of chacode, not at slot 4
		// like the other fields.
		csInGamePlayerData.classPlayer.chacode [csInGamePlayerData.classPlayer.friendChar] = playFriend [count].friendcode;
		csInGamePlayerData.classPlayer.friendcode = playFriend[count].friendcode;
        csInGamePlayerData.classPlayer.friendnum = playFriend[count].npcnum;
		csInGamePlayerData.classPlayer.strFiendID = playFriend[count].friendid;
		csInGamePlayerData.classPlayer.att [4] = playFriend [count].friendattack;
		csInGamePlayerData.classPlayer.gunattack [4] = playFriend [count].friendgunattack;
		csInGamePlayerData.classPlayer.hp [4] = playFriend [count].friendhp;
		csInGamePlayerData.classPlayer.critical [4] = playFriend[count].friendcritical;
		csInGamePlayerData.classPlayer.att_speed [4] = playFriend[count].friendattackspeed;
		csInGamePlayerData.classPlayer.att_delay [4] = playFriend [count].friendattackdelay;
		// maxhp is set equal to the new hp, so the assist robot starts at full health.
		csInGamePlayerData.classPlayer.maxhp [4] = csInGamePlayerData.classPlayer.hp [4];
		// Gold and score bonuses come from the player's current robot, not from the friend's own
		// bonus fields.
		csInGamePlayerData.classPlayer.character_gold_bonus[4] = csInGamePlayerData.classPlayer.character_gold_bonus [csInGamePlayerData.classPlayer.currentChar];
		csInGamePlayerData.classPlayer.character_score_bonus[4] = csInGamePlayerData.classPlayer.character_score_bonus [csInGamePlayerData.classPlayer.currentChar];
		Debug.Log("csInGamePlayerData.classPlayer.friendcode == " + csInGamePlayerData.classPlayer.friendcode);
    }

    /// <summary>
    /// Tutorial coroutine: shows the operator panel with a first line, then after about 2.9 seconds
    /// shows a second line and enables the start button and touch object.
    /// </summary>
    IEnumerator Operator(){
        operatortag.SetActive(true);
        // Starting at 1 means the first loop pass increments to 2, the only case the switch
        // handles.
        tutoCount = 1;
        operatorTalk = operatortag.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
        operatorTalk.text = "战斗开始之前在这里 \n可以准备必要的物品！";

        bool loop = true;

        tutoStop = false;

        yield return null;

        // The loop has no exit condition; once tutoStop is true, each pass only reapplies case 2
        // and waits 0.01 seconds, until the coroutine is stopped or the object is destroyed.
        while(loop){

            // While tutoStop is false, each pass advances one step and waits 2.9 seconds before
            // the switch runs.
            if(!tutoStop){
                tutoCount++;
                yield return new WaitForSeconds(2.9f);
            }

            switch (tutoCount) {
				case 2 :
				operatorTalk.text = "现在准备好进入模拟战斗了吗？ \n点击 [进入]！";
				// Setting tutoStop keeps tutoCount at 2; if something sets it false again, the
				// count moves past 2 and no case matches.
				tutoStop = true;
				startbt.SetActive(true);
				touch.SetActive(true);
			break;		
            }
            yield return new WaitForSeconds(0.01f);
        }
    
        yield return null;
    }

    /// <summary>
    /// Set from outside this class; Update passes itemnum as the index into the item table each
    /// frame.
    /// </summary>
    public bool itemshow = false;
    public int itemnum = 0;

    /// <summary>
    /// False while UpdateNpcCharacter is running or before it has run; LeftFriend and RightFriend
    /// return early until it is true.
    /// </summary>
    public bool bUpdateNpcData = false;

    /// <summary>
    /// UI labels filled by TextSet, assigned in the inspector.
    /// </summary>
    public UILabel[] la;

    /// <summary>
    /// For each playFriend entry, looks up its NPC row by npcnum and builds its stats from the
    /// character base values, its level bonuses, its parts and the player's pet bonuses. The first
    /// entry's results are also written into slot 4, so an assist robot is set before the player
    /// browses.
    /// </summary>
    public void UpdateNpcCharacter()
    {
        // Cleared first, so friend browsing stays blocked until the pass below completes.
        bUpdateNpcData = false;
        GameObject obj = GameObject.Find("TableData");
        CsLoadingTableNpcInfo csLoadingTableNpcInfo = obj.GetComponent<CsLoadingTableNpcInfo>();
        CsLoadingTableNpcParts csLoadingTableNpcParts = obj.GetComponent<CsLoadingTableNpcParts>();
        CsLoadingTableCharacterInfo csLoadingTableCharacterInfo = obj.GetComponent<CsLoadingTableCharacterInfo>();
        CsLoadingTableCharacterLevel csLoadingTableCharacterLevel = obj.GetComponent<CsLoadingTableCharacterLevel>();
        CsLoadingTablePart csLoadingTablePart = obj.GetComponent<CsLoadingTablePart>();
        CsLoadingTablePartLevel csLoadingTablePartLevel = obj.GetComponent<CsLoadingTablePartLevel>();

        NpcInfo npcInfo = new NpcInfo();
        ChaInfo chaInfo = new ChaInfo();
        CharacterLevelInfo chaLocalinfo = new CharacterLevelInfo();
        List<NpcPartsInfo> listNpcPartsInfo = new List<NpcPartsInfo>();
        PartItem partItem = new PartItem();
        PartLevelInfo partLocalInfo = new PartLevelInfo();
        // False only while the first friend is being processed; only that friend's parts and stats
        // are copied into slot 4.
        bool bFirstParts = false;
        foreach (PlayFriend csPlayFriend in playFriend)
        {
            npcInfo = csLoadingTableNpcInfo.GetNpcInfoByNpcNum(csPlayFriend.npcnum);
            // Find returns null when no character row matches, so every NPC's ChaCode must exist
            // in the character table.
            chaInfo = csLoadingTableCharacterInfo.ChaInfoTable.list.Find(rhs => rhs.ChaCode.Equals(npcInfo.ChaCode));
            chaLocalinfo = csLoadingTableCharacterLevel.GetCharacterLevelInfo(npcInfo.ChaCode, npcInfo.ChaLevel);
            csPlayFriend.friendid = npcInfo.ChaName;
            csPlayFriend.friendname = chaInfo.ChaName;
            csPlayFriend.friendcode = npcInfo.ChaCode;
            csPlayFriend.friendlevel = npcInfo.ChaLevel;
            csPlayFriend.friendattack = chaInfo.ChaAttackPower;
            csPlayFriend.friendattackspeed = chaInfo.ChaAttackSpeed;
            csPlayFriend.friendhp = chaInfo.ChaHP;
            csPlayFriend.frienddex = chaInfo.ChaQuick;
            csPlayFriend.friendcritical = chaInfo.ChaCritical;
            csPlayFriend.friendbonusgold = chaInfo.ChaBonusGold;
            csPlayFriend.friendbonusscore = chaInfo.ChaBonusScore;

            csPlayFriend.friendlevelattack = chaLocalinfo.LevelAttackPower;
            csPlayFriend.friendlevelhp = chaLocalinfo.LevelHP;
            csPlayFriend.friendleveldex = chaLocalinfo.LevelQuick;
            csPlayFriend.friendlevelcritical = chaLocalinfo.LevelCritical;
            csPlayFriend.friendlevelbonusgold = chaLocalinfo.LevelBonusGold;
            csPlayFriend.friendlevelbonusscore = chaLocalinfo.LevelBonusScore;

            // Level bonuses are added onto the base values; for example, base attack 10 with a
            // level bonus of 5 gives 15 before parts are added.
            csPlayFriend.friendattack += csPlayFriend.friendlevelattack;
            csPlayFriend.friendhp += csPlayFriend.friendlevelhp;
            csPlayFriend.frienddex += csPlayFriend.friendleveldex;
            csPlayFriend.friendcritical += csPlayFriend.friendlevelcritical;
            csPlayFriend.friendbonusgold += csPlayFriend.friendlevelbonusgold;
            csPlayFriend.friendbonusscore += csPlayFriend.friendlevelbonusscore;

            // Each part row is turned into a PlayFriendPart and appended to the friend's
            // playFriendPart list in table order; SettingFriend later reads positions 0 to 5 from
            // that list.
            listNpcPartsInfo = csLoadingTableNpcParts.GetListNpcPartsInfoByNpcNum(csPlayFriend.npcnum);
            foreach (NpcPartsInfo csNpcPartsInfo in listNpcPartsInfo)
            {
                PlayFriendPart csPlayFriendPart = new PlayFriendPart();

                // The part is looked up by the friend's character code together with the part
                // code.
                partItem = csLoadingTablePart.GetPartInfo(csPlayFriend.friendcode, csNpcPartsInfo.PartCode);
                partLocalInfo = csLoadingTablePartLevel.GetPartLevelInfo(csNpcPartsInfo.PartCode, csNpcPartsInfo.PartLevel);               
                
                csPlayFriendPart.parttype = partItem.PartType;
                csPlayFriendPart.partcode = partItem.PartCode;
                csPlayFriendPart.partattack = partItem.AttackPower;
                csPlayFriendPart.parthp = partItem.HP;
                csPlayFriendPart.partdex = partItem.Quick;
                csPlayFriendPart.partcritical = partItem.Critical;
                csPlayFriendPart.partbonusgold = partItem.BonusGold;
                csPlayFriendPart.partbonusscore = partItem.BonusScore;
                csPlayFriendPart.attackbonus = partItem.AttackPowerBonus;

                csPlayFriendPart.partlevelattack = partLocalInfo.LevelAttackPower;
                csPlayFriendPart.partlevelhp = partLocalInfo.LevelHP;
                csPlayFriendPart.partleveldex = partLocalInfo.LevelQuick;
                csPlayFriendPart.partlevelcritical = partLocalInfo.LevelCritical;
                csPlayFriendPart.partlevelbonusgold = partLocalInfo.LevelBonusGold;
                csPlayFriendPart.partlevelbonusscore = partLocalInfo.LevelBonusScore;

                csPlayFriendPart.speceialAbility1 = partItem.SpecailAbility1;
                csPlayFriendPart.speceialAbility2 = partItem.SpecailAbility2;

                csPlayFriendPart.usecountlimit = partItem.UseCountLimit;

                // A part's total attack is base plus level bonus plus attackbonus; the other stats
                // add only the level bonus.
                csPlayFriendPart.partattack += csPlayFriendPart.partlevelattack;
                csPlayFriendPart.partattack += csPlayFriendPart.attackbonus;
                csPlayFriendPart.parthp += csPlayFriendPart.partlevelhp;
                csPlayFriendPart.partdex += csPlayFriendPart.partleveldex;
                csPlayFriendPart.partcritical += csPlayFriendPart.partlevelcritical;
                csPlayFriendPart.partbonusgold += csPlayFriendPart.partlevelbonusgold;
                csPlayFriendPart.partbonusscore += csPlayFriendPart.partlevelbonusscore;


                csPlayFriend.playFriendPart.Add(csPlayFriendPart);

                // Type "B" parts add their attack to friendgunattack and write their use-count
                // limit to DOG.guncount_friend; every other type adds to friendattack.
                if (csPlayFriendPart.parttype.Equals("B")) {
                    csPlayFriend.friendgunattack += csPlayFriendPart.partattack;
                    DOG.guncount_friend.Value = partItem.UseCountLimit;
                }
                else {
                    csPlayFriend.friendattack += csPlayFriendPart.partattack;
                }
                csPlayFriend.friendhp += csPlayFriendPart.parthp;
                csPlayFriend.frienddex += csPlayFriendPart.partdex;
                csPlayFriend.friendcritical += csPlayFriendPart.partcritical;
                csPlayFriend.friendbonusgold += csPlayFriendPart.partbonusgold;
                csPlayFriend.friendbonusscore += csPlayFriendPart.partbonusscore;

                // For the first friend, each part type A to F sets the matching slot-4 part code;
                // a part with any other type sets none.
                if (bFirstParts == false)
                {
                    if (csPlayFriendPart.parttype.Equals("A"))
                    {
                        csInGamePlayerData.classPlayer.weapon[4] = csPlayFriendPart.partcode;
                    }
                    else if (csPlayFriendPart.parttype.Equals("B"))
                    {
                        csInGamePlayerData.classPlayer.gun[4] = csPlayFriendPart.partcode;
                    }
                    else if (csPlayFriendPart.parttype.Equals("C"))
                    {
                        csInGamePlayerData.classPlayer.head[4] = csPlayFriendPart.partcode;
                    }
                    else if (csPlayFriendPart.parttype.Equals("D"))
                    {
                        csInGamePlayerData.classPlayer.body[4] = csPlayFriendPart.partcode;
                    }
                    else if (csPlayFriendPart.parttype.Equals("E"))
                    {
                        csInGamePlayerData.classPlayer.arms[4] = csPlayFriendPart.partcode;
                    }
                    else if (csPlayFriendPart.parttype.Equals("F"))
                    {
                        csInGamePlayerData.classPlayer.legs[4] = csPlayFriendPart.partcode;
                    }
                }
            }

            // The player's own pet bonuses are added to every friend, so all friends get the same
            // pet stats.
            csPlayFriend.friendattack += csInGamePlayerData.classPlayer.petattack;
            csPlayFriend.friendhp += csInGamePlayerData.classPlayer.pethp;
            csPlayFriend.frienddex += csInGamePlayerData.classPlayer.petdex;
            csPlayFriend.friendcritical += csInGamePlayerData.classPlayer.petcritical;
            csPlayFriend.friendbonusgold += csInGamePlayerData.classPlayer.petbonusgold;
            csPlayFriend.friendbonusscore += csInGamePlayerData.classPlayer.petbonusscore;


            // Speed becomes base speed times 0.1 plus dex times 0.01; base 10 and dex 20 give 1.0
            // + 0.2 = 1.2, and the delay becomes 60 / 120 = 0.5. A speed of 0 gives an infinite
            // delay, since float division does not throw.
            csPlayFriend.friendattackspeed = (csPlayFriend.friendattackspeed * 0.1f) + (csPlayFriend.frienddex * 0.01f);
            csPlayFriend.friendattackdelay = 60f / (csPlayFriend.friendattackspeed * 100f);
            
            // Only the first friend's totals go into slot 4, matching what SettingFriend would
            // write for index 0; friendcount starts at 0 from Start.
            if( bFirstParts == false )
            {
                csInGamePlayerData.classPlayer.friendnum = csPlayFriend.npcnum;
                csInGamePlayerData.classPlayer.att[4] = csPlayFriend.friendattack;
                csInGamePlayerData.classPlayer.gunattack[4] = csPlayFriend.friendgunattack;
                csInGamePlayerData.classPlayer.hp[4] = csPlayFriend.friendhp;
                csInGamePlayerData.classPlayer.critical[4] = csPlayFriend.friendcritical;
                csInGamePlayerData.classPlayer.att_speed[4] = csPlayFriend.friendattackspeed;
                csInGamePlayerData.classPlayer.att_delay[4] = csPlayFriend.friendattackdelay;
                csInGamePlayerData.classPlayer.maxhp[4] = csInGamePlayerData.classPlayer.hp[4];
                csInGamePlayerData.classPlayer.character_gold_bonus[4] = csInGamePlayerData.classPlayer.character_gold_bonus[csInGamePlayerData.classPlayer.currentChar];
                csInGamePlayerData.classPlayer.character_score_bonus[4] = csInGamePlayerData.classPlayer.character_score_bonus[csInGamePlayerData.classPlayer.currentChar];
            }
            bFirstParts = true;
        }
        // Set after every friend has been built, so LeftFriend and RightFriend never read a partly
        // filled entry.
        bUpdateNpcData = true;

    }

}
