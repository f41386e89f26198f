/*
 * Builds a character's equipment from part prefabs and grafts their skinned meshes onto this
 * object's own skeleton. Awake finds the shared data component on "GlobalData", maps this object's
 * name to a path prefix and a character index, then calls PartsLoad. PartsLoad picks six prefabs
 * from the roboParts list, destroys the previous instances, instantiates new ones and passes each
 * to AddEquipment. AddEquipment copies each skinned renderer into a new object under this
 * transform, with its bones remapped by name. Slots 0 to 5 are head, arms, body, legs, weapon and
 * gun in parts, player and PartsRemove.
 */
using UnityEngine;

public class CsPartsChangeGarage : MonoBehaviour {

    //部分交換用スクリプト
    CsInGamePlayerData csInGamePlayerData;

    /// <summary>
    /// Holds the first skinned object built for each slot; a part's other skinned meshes are
    /// built under it.
    /// </summary>
    public GameObject[] player;

    /// <summary>
    /// Current instance for each slot; it stays inactive after its meshes are grafted, and it is
    /// destroyed on reload or removal.
    /// </summary>
    public GameObject head;
    public GameObject arms;
    public GameObject body;
    public GameObject legs;
    public GameObject weapon;
    public GameObject gun;

    /// <summary>
    /// Prefab chosen for each slot, in the same slot order as player.
    /// </summary>
    public GameObject[] parts;

    string charname;
    int charnum;
    /// <summary>
    /// Size of parts and player, one entry per slot.
    /// </summary>
    int gameObectArray = 6;

    void Awake(){
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>(); //GlobalDataから部品の情報をとってくる
        parts = new GameObject[gameObectArray];
        player = new GameObject[gameObectArray];

        charname = gameObject.name; //プレイヤーごとのパス情報を作る
        // A name that matches none of the four leaves charnum at 0 and charname as the object
        // name.
        if(charname == "elias"){
            charname = "Elias/Prefabs/";
            charnum = 0;
        }else if(charname == "leira"){
            charname = "Leira/Prefabs/";
            charnum = 1;
        }else if(charname == "varns"){
            charname = "Varns/Prefabs/";
            charnum = 2;
        }else if(charname == "nova"){
            charname = "Nova/Prefabs/";
            charnum = 3;
        }

        // Passing true makes the first load look up prefabs instead of using empty parts entries.
        PartsLoad(true);
    }

    public void PartsLoad(bool flag){
        // With false the lookup is skipped, and the instances are rebuilt from whatever parts
        // already holds.
        if(flag){
            // Substring(0,4) needs a root name of at least four characters, or it throws
            // ArgumentOutOfRangeException.
            if(gameObject.transform.root.gameObject.name.Substring(0,4) == "user"){
                // Each entry's type letter picks its slot: C→0, E→1, D→2, F→3, A→4, B→5. A later
                // entry of the same type overwrites an earlier one. A slot with no entry keeps its
                // previous prefab. List.Find returns null when no prefab name equals the partcode.
                for(int i=0; i<csInGamePlayerData.classUserInfo.classUserPartInfo.Count; i++){
                    if(csInGamePlayerData.classUserInfo.classUserPartInfo[i].parttype == "C"){
                        parts[0] = csInGamePlayerData.roboParts.Find(rhs => rhs.name == csInGamePlayerData.classUserInfo.classUserPartInfo[i].partcode);
                    }
                    if(csInGamePlayerData.classUserInfo.classUserPartInfo[i].parttype == "E"){
                        parts[1] = csInGamePlayerData.roboParts.Find(rhs => rhs.name == csInGamePlayerData.classUserInfo.classUserPartInfo[i].partcode);
                    }
                    if(csInGamePlayerData.classUserInfo.classUserPartInfo[i].parttype == "D"){
                        parts[2] = csInGamePlayerData.roboParts.Find(rhs => rhs.name == csInGamePlayerData.classUserInfo.classUserPartInfo[i].partcode);
                    }
                    if(csInGamePlayerData.classUserInfo.classUserPartInfo[i].parttype == "F"){
                        parts[3] = csInGamePlayerData.roboParts.Find(rhs => rhs.name == csInGamePlayerData.classUserInfo.classUserPartInfo[i].partcode);
                    }
                    if(csInGamePlayerData.classUserInfo.classUserPartInfo[i].parttype == "A"){
                        parts[4] = csInGamePlayerData.roboParts.Find(rhs => rhs.name == csInGamePlayerData.classUserInfo.classUserPartInfo[i].partcode);
                    }
                    if(csInGamePlayerData.classUserInfo.classUserPartInfo[i].parttype == "B"){
                        parts[5] = csInGamePlayerData.roboParts.Find(rhs => rhs.name == csInGamePlayerData.classUserInfo.classUserPartInfo[i].partcode);
                    }
                }
            }else{
                // Non-user objects take the per-character default part names at index charnum.
                parts[0] = csInGamePlayerData.roboParts.Find(rhs => rhs.name == csInGamePlayerData.classPlayer.head[charnum]);
                parts[1] = csInGamePlayerData.roboParts.Find(rhs => rhs.name == csInGamePlayerData.classPlayer.arms[charnum]);
                parts[2] = csInGamePlayerData.roboParts.Find(rhs => rhs.name == csInGamePlayerData.classPlayer.body[charnum]);
                parts[3] = csInGamePlayerData.roboParts.Find(rhs => rhs.name == csInGamePlayerData.classPlayer.legs[charnum]);
                parts[4] = csInGamePlayerData.roboParts.Find(rhs => rhs.name == csInGamePlayerData.classPlayer.weapon[charnum]);
                parts[5] = csInGamePlayerData.roboParts.Find(rhs => rhs.name == csInGamePlayerData.classPlayer.gun[charnum]);
            }
        }

        //もしパーツがはめられていたら破壊
        if(head != null){
            // Destroy takes effect at the end of the frame, so the fields can be reassigned right
            // below.
            Destroy(head);
        }
        if(arms != null){
            Destroy(arms);
        }
        if(body != null){
            Destroy(body);
        }
        if(legs != null){
            Destroy(legs);
        }
        if(weapon != null){
            Destroy(weapon);
        }
        if(gun != null){
            Destroy(gun);
        }

        //プレハブ化されたパーツを作る
        head = Instantiate(parts[0],transform.position,Quaternion.identity) as GameObject;
        // Each name comes from classPlayer's per-character entry, whichever branch picked the
        // prefab.
        head.name = csInGamePlayerData.classPlayer.head[charnum];
        arms = Instantiate(parts[1],transform.position,Quaternion.identity) as GameObject;
        arms.name = csInGamePlayerData.classPlayer.arms[charnum];
        body = Instantiate(parts[2],transform.position,Quaternion.identity) as GameObject;
        body.name = csInGamePlayerData.classPlayer.body[charnum];
        legs = Instantiate(parts[3],transform.position,Quaternion.identity) as GameObject;
        legs.name = csInGamePlayerData.classPlayer.legs[charnum];
        weapon = Instantiate(parts[4],transform.position,Quaternion.identity) as GameObject;
        weapon.name = csInGamePlayerData.classPlayer.weapon[charnum];
        gun = Instantiate(parts[5],transform.position,Quaternion.identity) as GameObject;
        gun.name = csInGamePlayerData.classPlayer.gun[charnum];

        // Grafting must follow instantiation, because AddEquipment reads the new instance's
        // renderers.
        AddEquipment(head, 0);
        AddEquipment(arms, 1);
        AddEquipment(body, 2);
        AddEquipment(legs, 3);
        AddEquipment(weapon, 4);
        AddEquipment(gun, 5);
    }

    //はめた部分を取り外すスクリプト
    public void PartsRemove(int num){
        // 0 to 5 remove one slot and 6 removes all six; any other value does nothing.
        switch(num){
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

	//パーツをメインの機体にはめるスクリプト
	void AddEquipment(GameObject parts, int num){
		// Passing true also gathers renderers on inactive children.
		SkinnedMeshRenderer[] renderList = parts.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		GameObject slot = null;
		// ProcessBonedObject overwrites player[num] with a fresh object each pass. The first one
		// is kept as slot, and later ones are reparented under it. For example, three renderers
		// give three objects, the last two being children of the first.
		foreach( SkinnedMeshRenderer renderObj in renderList){
			ProcessBonedObject(renderObj, num);
			if(slot == null){
				slot = player[num];
			}else{
				player[num].transform.parent = slot.transform;
			}
        }
		// With no renderers, slot stays null and player[num] keeps its previous value.
		if(slot != null){
			player[num] = slot;
		}
        // Hiding the source instance leaves only the grafted copies visible.
        parts.SetActive(false);
	}

	//取り外した時に適応して破壊するスクリプト
	void RemoveEquipment(GameObject parts, int num){
        // An empty slot needs nothing removed.
        if(parts == null){
            return;
        }
        // Destroying the grafted root also destroys the extra meshes parented under it in
        // AddEquipment.
        Destroy(player[num]);
        parts.SetActive(true);
        Destroy(parts);
	}

	//骨組みを取ってくる
	void ProcessBonedObject(SkinnedMeshRenderer ThisRenderer, int num){
		// プレイヤーに渡すためのインスタンスを作る
		player[num] = new GameObject(ThisRenderer.gameObject.name);
		// Parenting under this transform keeps the copy with the character.
		player[num].transform.parent = transform;
		
		// ThisRendererのボーン情報を作る
		SkinnedMeshRenderer newRenderer = player[num].AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		Transform[] boneList = new Transform[ThisRenderer.bones.Length];
		for (int i = 0; i < ThisRenderer.bones.Length; i++) {
			// Bones resolve against this object's hierarchy, not the part's own. A name that is
			// not found leaves a null entry.
			boneList[i] = FindChildByName(ThisRenderer.bones[i].name, transform);
		}
		newRenderer.bones = boneList;
		
		// メッシュ情報
		newRenderer.sharedMesh = ThisRenderer.sharedMesh;
		newRenderer.materials = ThisRenderer.materials;
	}
	
	Transform FindChildByName(string thisName, Transform thisObj){
		// 名前の判定
		if (thisObj.name == thisName){
			return thisObj.transform;
		}else{
			// 子のTransformを取得して、サーチを行う
			Transform objOnSearch;
			foreach( Transform childObj in thisObj){
				objOnSearch = FindChildByName(thisName, childObj);
				if (objOnSearch != null)
					return objOnSearch;
			}
		}
		return null;
	}
}
