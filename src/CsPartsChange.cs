/*
 * Dresses this character rig in its equipped robot parts, using six slots indexed 0 to 5: head,
 * arms, body, legs, weapon and gun. PartsLoad looks up each equipped part prefab by name in the
 * shared roboParts list, replaces the previous instances and hands each one to AddEquipment.
 * AddEquipment rebuilds every skinned mesh of a part as a new child of this object, bound to this
 * rig's own bones, which FindChildByName matches by name. It then hides the instantiated part.
 * PartsRemove undoes one slot or all slots, destroying both the rebuilt meshes and the hidden
 * part.
 */
using UnityEngine;

public class CsPartsChange : MonoBehaviour {

	CsInGamePlayerData csInGamePlayerData;
	
	/// <summary>
	/// For each slot, this holds the first rebuilt renderer object of that part; any further
	/// renderers of the part are parented under it.
	/// </summary>
	public GameObject[] player;
	public GameObject head;
	public GameObject arms;
	public GameObject body;
	public GameObject legs;
	public GameObject weapon;
	public GameObject gun;
	
	private string charname;
	
	/// <summary>
	/// Part prefabs found by the last PartsLoad(true); PartsLoad(false) reuses them.
	/// </summary>
	public GameObject[] parts;
	
	int gameObectArray = 6;
	
	// Use this for initialization
	void Start () {
		
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		parts = new GameObject[gameObectArray];
		player = new GameObject[gameObectArray];
		
		charname = gameObject.name;
		if(charname == "elias"){charname = "Elias/Prefabs/";}
		else if(charname == "leira"){charname = "Leira/Prefabs/";}
		else if(charname == "varns"){charname = "Varns/Prefabs/";}
		else if(charname == "nova"){charname = "Nova/Prefabs/";}
		
		PartsLoad(true);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void PartsLoad(bool flag)
	{
		if(flag == true)
		{
			// Each slot takes the roboParts entry whose name equals the part the current character
			// has equipped in that slot.
			parts[0] = csInGamePlayerData.roboParts.Find (rhs => rhs.name == csInGamePlayerData.classPlayer.head[csInGamePlayerData.classPlayer.currentChar]);
			parts[1] = csInGamePlayerData.roboParts.Find (rhs => rhs.name == csInGamePlayerData.classPlayer.arms[csInGamePlayerData.classPlayer.currentChar]);
			parts[2] = csInGamePlayerData.roboParts.Find (rhs => rhs.name == csInGamePlayerData.classPlayer.body[csInGamePlayerData.classPlayer.currentChar]);
			parts[3] = csInGamePlayerData.roboParts.Find (rhs => rhs.name == csInGamePlayerData.classPlayer.legs[csInGamePlayerData.classPlayer.currentChar]);
			parts[4] = csInGamePlayerData.roboParts.Find (rhs => rhs.name == csInGamePlayerData.classPlayer.weapon[csInGamePlayerData.classPlayer.currentChar]);
			parts[5] = csInGamePlayerData.roboParts.Find (rhs => rhs.name == csInGamePlayerData.classPlayer.gun[csInGamePlayerData.classPlayer.currentChar]);
			
		}
		
		// Previous part instances are destroyed before the new ones are made. The rebuilt renderer
		// objects held in player are not destroyed here.
		if(head != null)
		{ Destroy(head); }
		
		if(arms != null)
		{ Destroy(arms); }
		
		if(body != null)
		{ Destroy(body); }
		
		if(legs != null)
		{ Destroy(legs); }
		
		if(weapon != null)
		{ Destroy(weapon); }
		
		if(gun != null)
		{ Destroy(gun); }	
				
		head = Instantiate(parts[0] , transform.position, Quaternion.identity) as GameObject;
		// Each instance is renamed to the equipped part name, which drops the clone suffix
		// Instantiate adds.
		head.name = csInGamePlayerData.classPlayer.head[csInGamePlayerData.classPlayer.currentChar];
		arms = Instantiate(parts[1] , transform.position, Quaternion.identity) as GameObject;
		arms.name = csInGamePlayerData.classPlayer.arms[csInGamePlayerData.classPlayer.currentChar];
		body = Instantiate(parts[2] , transform.position, Quaternion.identity) as GameObject;
		body.name = csInGamePlayerData.classPlayer.body[csInGamePlayerData.classPlayer.currentChar];
		legs = Instantiate(parts[3] , transform.position, Quaternion.identity) as GameObject;
		legs.name = csInGamePlayerData.classPlayer.legs[csInGamePlayerData.classPlayer.currentChar];
		weapon = Instantiate(parts[4] , transform.position, Quaternion.identity) as GameObject;
		weapon.name = csInGamePlayerData.classPlayer.weapon[csInGamePlayerData.classPlayer.currentChar];
		gun = Instantiate(parts[5] , transform.position, Quaternion.identity) as GameObject;
		gun.name = csInGamePlayerData.classPlayer.gun[csInGamePlayerData.classPlayer.currentChar];
		

		AddEquipment(head, 0);
		AddEquipment(arms, 1);
		AddEquipment(body, 2);
		AddEquipment(legs, 3);
		AddEquipment(weapon, 4);
		AddEquipment(gun, 5);
			
		
	}
	
	private void AddEquipment(GameObject parts, int num)
	{
		// Inactive children are included, so hidden meshes of the part are rebuilt too.
		SkinnedMeshRenderer[] meshRenderers = parts.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		GameObject slot = null;
		foreach(SkinnedMeshRenderer smr in meshRenderers)
		{
			ProcessBonedObject(smr, num);
			// ProcessBonedObject overwrites player[num] on each pass. The first object is kept as
			// slot and each later one is moved under it, so player[num] ends up as the first. A
			// part with no skinned meshes leaves player[num] unchanged.
			if(slot == null)
			{
				slot = player[num];
			}
			else
			{
				player[num].transform.parent = slot.transform;
			}
		}
		if(slot != null)
		{
			player[num] = slot;
		}
		
		// Only the rebuilt copies stay visible. The instantiated part is kept hidden so that
		// RemoveEquipment can destroy it later.
		parts.SetActive(false);
	}
	
	public void PartsRemove(int num)
	{
		// Values 0 to 5 remove one slot and 6 removes all six; any other value does nothing.
		switch(num)
		{
			case 0 :
				RemoveEquipment(head, num);
				break;
			case 1 :
				RemoveEquipment(arms, num);
				break;
			case 2 :
				RemoveEquipment(body, num);
				break;
			case 3 :
				RemoveEquipment(legs, num);
				break;
			case 4 :
				RemoveEquipment(weapon, num);
				break;
			case 5 :
				RemoveEquipment(gun, num);
				break;
			case 6 :
				RemoveEquipment(head, 0);
				RemoveEquipment(arms, 1);
				RemoveEquipment(body, 2);
				RemoveEquipment(legs, 3);
				RemoveEquipment(weapon, 4);
				RemoveEquipment(gun, 5);
				break;
		}
	}
	
	private void RemoveEquipment(GameObject parts, int num)
	{
		// player[num] holds the first renderer built for that slot, with the part's other
		// renderers under it, so destroying it removes them all.
		Destroy(player[num]);
		if(parts != null)
		{
			parts.SetActive(true);
			Destroy(parts);
		}
	}
	
	
	void ProcessBonedObject(SkinnedMeshRenderer ThisRenderer, int num)
	{
		// create the new object
		player[num] = new GameObject(ThisRenderer.gameObject.name);
		// Parenting to this object keeps the copy with the character.
		player[num].transform.parent = this.transform;
		
		SkinnedMeshRenderer NewRenderer = player[num].AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		// make an array of bones
		Transform[] MyBones = new Transform[ThisRenderer.bones.Length];
		
		// Each bone is matched by name in this rig's hierarchy, so the part deforms with the
		// character's skeleton. A bone with no match becomes null.
		for(int i=0; i < ThisRenderer.bones.Length; i++)
		{
			MyBones[i] = FindChildByName(ThisRenderer.bones[i].name, this.transform);
		}
		
		NewRenderer.bones = MyBones;
		// The mesh asset is shared rather than copied.
		NewRenderer.sharedMesh = ThisRenderer.sharedMesh;
		NewRenderer.materials = ThisRenderer.materials;	
	}
	
	/// <summary>
	/// Depth-first search that checks thisObj itself before its children. It returns the first
	/// match, or null when none is found.
	/// </summary>
	Transform FindChildByName(string thisName, Transform thisObj)
	{
		
		if(thisObj.name == thisName)
		{
			return thisObj.transform;
		}
		
		foreach(Transform child in thisObj)
		{
			Transform foundChild = FindChildByName(thisName, child);
			
			if(foundChild != null)
				return foundChild;
		}
		
		return null;
	}
}
