/*
 * Dresses this character rig in a friend's robot parts. Start maps the object's name to a folder
 * string and a character index. Update waits until the friend data is loaded and
 * gameStartManager.friendLoad is set, clears that flag, and reloads the parts, first removing the
 * previous set on every load after the first. PartsLoad finds six part prefabs by the friend's
 * part codes and instantiates them. AddEquipment rebuilds each skinned mesh on new objects under
 * this transform, bound to this rig's bones, then hides the instance. PartsRemove destroys both.
 */
using UnityEngine;

public class CsFriendPartsChange : MonoBehaviour {
	
	private CsInGamePlayerData csInGamePlayerData;
	private GameStartManager gameStartManager;
	private PlayWithFriend playWithFriend;
	
	public GameObject[] player;
	
	public GameObject head;
	public GameObject arms;
	public GameObject body;
	public GameObject legs;
	public GameObject weapon;
	public GameObject gun;
	
	public GameObject[] parts;
	
	private string charname;
	private int charnum;
	
	private bool first;
	/// <summary>
	/// Six slots: 0 head, 1 arms, 2 body, 3 legs, 4 weapon, 5 gun. The same indices are shared by
	/// parts, player, AddEquipment and RemoveEquipment.
	/// </summary>
	private int gameObectArray = 6;
	
	// Use this for initialization
	void Start() {
		
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		gameStartManager = GameObject.Find("GameStartManager").GetComponent<GameStartManager>();
		playWithFriend = GameObject.Find("GameStartManager").GetComponent<PlayWithFriend>();
		
		// These allocations replace any arrays assigned in the Inspector.
		parts = new GameObject[gameObectArray];
		player = new GameObject[gameObectArray];
		
		charname = this.gameObject.name;
		
		// Any name other than the four listed keeps charnum at 0.
		if(charname == "elias") {
			
			charname = "Elias/Prefabs/";
			charnum = 0;
			
		} else if(charname == "leira") {
			
			charname = "Leira/Prefabs/";
			charnum = 1;
	
		} else if(charname == "varns") {
			
			charname = "Varns/Prefabs/";
			charnum = 2;
			
		} else if(charname == "nova") {
			
			charname = "Nova/Prefabs/";
			charnum = 3;
			
		}
		
		first = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Clearing the flag makes sure each load request is handled only once.
		if (playWithFriend.GetIsLoad() && gameStartManager.friendLoad) {
          	
			gameStartManager.friendLoad = false;
			
			if(first) {
				
				first = false;
				PartsLoad();
				
			} else {

				PartsRemove(6);
				PartsLoad();

			}
			
		}
		
	}
	
	public void PartsLoad() {
		
		// The friend's part list is stored in a different order. Entries 2 to 5 fill slots 0 to 3,
		// and entries 0 and 1 fill weapon and gun. Find returns null when no prefab has the given
		// name.
		parts[0] = csInGamePlayerData.roboParts.Find(delegate(GameObject rhs) {	return rhs.name == gameStartManager.playFriend[gameStartManager.friendcount].playFriendPart[2].partcode; });
		parts[1] = csInGamePlayerData.roboParts.Find(delegate(GameObject rhs) {	return rhs.name == gameStartManager.playFriend[gameStartManager.friendcount].playFriendPart[3].partcode; });
		parts[2] = csInGamePlayerData.roboParts.Find(delegate(GameObject rhs) {	return rhs.name == gameStartManager.playFriend[gameStartManager.friendcount].playFriendPart[4].partcode; });
		parts[3] = csInGamePlayerData.roboParts.Find(delegate(GameObject rhs) {	return rhs.name == gameStartManager.playFriend[gameStartManager.friendcount].playFriendPart[5].partcode; });
		parts[4] = csInGamePlayerData.roboParts.Find(delegate(GameObject rhs) {	return rhs.name == gameStartManager.playFriend[gameStartManager.friendcount].playFriendPart[0].partcode; });
		parts[5] = csInGamePlayerData.roboParts.Find(delegate(GameObject rhs) {	return rhs.name == gameStartManager.playFriend[gameStartManager.friendcount].playFriendPart[1].partcode; });
		
		// Existing instances are destroyed before new ones are made. On the first load these can
		// be objects assigned in the Inspector.
		if(head != null) {
			
			Destroy(head);
			
		}
		
		if(arms != null) {
			
			Destroy(arms);
			
		}
		
		if(body != null) {
			
			Destroy(body);
			
		}
		
		if(legs != null) {
			
			Destroy(legs);
			
		}
		
		if(weapon != null) {
			
			Destroy(weapon);
			
		}
		
		if(gun != null) {
			
			Destroy(gun);
			
		}
		
		head = Instantiate(parts[0], transform.position, Quaternion.identity) as GameObject;
		// Names come from the local classPlayer arrays at charnum, not from the friend data.
		head.name = csInGamePlayerData.classPlayer.head[charnum];
		
		arms = Instantiate(parts[1], transform.position, Quaternion.identity) as GameObject;
		arms.name = csInGamePlayerData.classPlayer.arms[charnum];
		
		body = Instantiate(parts[2], transform.position, Quaternion.identity) as GameObject;
		body.name = csInGamePlayerData.classPlayer.body[charnum];
		
		legs = Instantiate(parts[3], transform.position, Quaternion.identity) as GameObject;
		legs.name = csInGamePlayerData.classPlayer.legs[charnum];
		
		weapon = Instantiate(parts[4], transform.position, Quaternion.identity) as GameObject;
		weapon.name = csInGamePlayerData.classPlayer.weapon[charnum];
		
		gun = Instantiate(parts[5], transform.position, Quaternion.identity) as GameObject;
		gun.name = csInGamePlayerData.classPlayer.gun[charnum];
		
		// The slot number must match the one PartsRemove passes for the same part.
		AddEquipment(head, 0);
		AddEquipment(arms, 1);
		AddEquipment(body, 2);
		AddEquipment(legs, 3);
		AddEquipment(weapon, 4);
		AddEquipment(gun, 5);
		
	}
	
	/// <summary>
	/// Values 0 to 5 remove one slot, 6 removes all six, and any other value does nothing.
	/// </summary>
	public void PartsRemove(int num) {
		
		switch(num) {
			
		case 0:
			RemoveEquipment(head, num);
			
			break;
			
		case 1:
			RemoveEquipment(arms, num);
			
			break;
			
		case 2:
			RemoveEquipment(body, num);
			
			break;
			
		case 3:
			RemoveEquipment(legs, num);
			
			break;
			
		case 4:
			RemoveEquipment(weapon, num);
			
			break;
			
		case 5:
			RemoveEquipment(gun, num);
			
			break;
			
		case 6:
			RemoveEquipment(head, 0);
			RemoveEquipment(arms, 1);
			RemoveEquipment(body, 2);
			RemoveEquipment(legs, 3);
			RemoveEquipment(weapon, 4);
			RemoveEquipment(gun, 5);
			
			break;
			
		}
		
	}
	
	void AddEquipment(GameObject parts, int num) {
		
		// Passing true also collects renderers on inactive children.
		SkinnedMeshRenderer[] renders = parts.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		
		GameObject slot = null;
		foreach(SkinnedMeshRenderer render in renders) {
			ProcessBonedObject(render, num);
			if(slot == null) {
				slot = player[num];
			} else {
				player[num].transform.parent = slot.transform;
			}
		}
		if(slot != null) {
			// Example with two renderers: the first copy A goes into the slot, the second copy B
			// is parented under A, and A is put back here. Destroying the slot therefore removes
			// both. With no renderers, slot stays null and player[num] is left as it was.
			player[num] = slot;
		}
			
		// Only the rebuilt copies are shown. RemoveEquipment reactivates the instance before
		// destroying it.
		parts.SetActive(false);
			
	}
	
	void RemoveEquipment(GameObject parts, int num) {
		
		Destroy(player[num]);
		
		if(parts == null) {
			
			return;
			
		}
		
		parts.SetActive(true);
		Destroy(parts);
		
	}
    
    /// <summary>
    /// Each call overwrites player[num]; AddEquipment keeps the first copy there and parents the
    /// later copies of the same part under it.
    /// </summary>
    void ProcessBonedObject(SkinnedMeshRenderer ThisRenderer, int num)
    {
        player[num] = new GameObject(ThisRenderer.gameObject.name);

        player[num].transform.parent = transform;

        SkinnedMeshRenderer ThisRender = player[num].AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;

        // Each source bone is matched by name in this rig. A name that is not found leaves a null
        // entry in the bone array.
        Transform[] boneTrans = new Transform[ThisRenderer.bones.Length];
        for (int i = 0; i < ThisRenderer.bones.Length; i++)
            boneTrans[i] = FindChildByName(ThisRenderer.bones[i].name, transform);

        ThisRender.bones = boneTrans;

        ThisRender.sharedMesh = ThisRenderer.sharedMesh;
        ThisRender.materials =  ThisRenderer.renderer.materials;
    }
 
    Transform FindChildByName(string ThisName, Transform ThisGObj)
    {
        // Searches depth-first, checking the node itself before its children. It returns the first
        // match, or null if there is none.
        if (ThisGObj.name == ThisName) return ThisGObj.transform;

        foreach (Transform child in ThisGObj)
        {
            Transform foundObj = FindChildByName(ThisName, child);
            if (foundObj != null)
                return foundObj;
        }

        return null;
    }
	
}
