/*
 * Builds three background layers out of prefab tiles. In Start, each index 0 to 2 finds the
 * "Back_New" and "Back_Old" children of its parentBack entry, loads normal, boss and fever
 * prefabs, and places two tiles. Each layer keeps a new and an old container: MakeBack destroys
 * the old one, promotes the new one and fills a fresh one. tmpBack holds the last tile placed in
 * each layer, and new tiles are chained from its x position. Mode 0 picks normal prefabs, 1 boss
 * and 2 fever.
 */
using UnityEngine;

public class CsBack : MonoBehaviour {
	
	CsInGamePlayerData csInGamePlayerData;
	CsLand csLand;
	CsLoadingTableStage csLoadingTableStage;

	private Transform Player;

	public GameObject[] parentBack;
    private GameObject[] newBack;
    private GameObject[] oldBack;
    private GameObject[] tmpBack;
    public GameObject[] tBack;
    private GameObject[] bossBack;
    private GameObject[] feverBack;

	private Vector3 pos = Vector3.zero;
    private Vector3 local = Vector3.zero;
    /// <summary>
    /// This is the layer count; parentBack must hold at least this many entries for Start to
    /// succeed.
    /// </summary>
    private int gameObectArray = 3;

    public int map1Count;
    public int map2Count;
    public int map3Count;
    // Use this for initialization
    void Start () {

        csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData> ();
        csLand = GameObject.Find ("LandManager").GetComponent<CsLand>();
        csLoadingTableStage = GameObject.Find("TableData").GetComponent<CsLoadingTableStage>();

        Player = GameObject.Find ("Player").transform;

		newBack = new GameObject[gameObectArray];
        oldBack = new GameObject[gameObectArray];
        tmpBack = new GameObject[gameObectArray];
        tBack = new GameObject[gameObectArray];
        bossBack = new GameObject[gameObectArray];
        feverBack = new GameObject[gameObectArray];

		newBack[0]= parentBack[0].transform.FindChild("Back_New0").gameObject;
		oldBack[0] = parentBack[0].transform.FindChild("Back_Old0").gameObject;
		// Seeding tmpBack with the container makes the first tile land one width to the right of
		// the container.
		tmpBack[0] = newBack[0];

		newBack[1]= parentBack[1].transform.FindChild("Back_New1").gameObject;
		oldBack[1] = parentBack[1].transform.FindChild("Back_Old1").gameObject;
		tmpBack[1] = newBack[1];

		newBack[2]= parentBack[2].transform.FindChild("Back_New2").gameObject;
		oldBack[2] = parentBack[2].transform.FindChild("Back_Old2").gameObject;
		tmpBack[2] = newBack[2];


		map1Count = 0;
        map2Count = 0;
        map3Count = 0;

        bossBack [0] = Resources.Load ("Prefabs/MainGame/Back07_Boss_01") as GameObject;
        bossBack [1] = Resources.Load ("Prefabs/MainGame/Back07_Boss_02") as GameObject;
        bossBack [2] = Resources.Load ("Prefabs/MainGame/Back07_Boss_03") as GameObject;

        feverBack [0] = Resources.Load ("Prefabs/MainGame/Back_Fiver_01") as GameObject;
        feverBack [1] = Resources.Load ("Prefabs/MainGame/Back_Fiver_02") as GameObject;
        feverBack [2] = Resources.Load ("Prefabs/MainGame/Back_Fiver_03") as GameObject;

        // The tutorial uses fixed prefabs; otherwise the prefab names come from the stage table at
        // the selected section.
        if (csInGamePlayerData.classPlayer.isTuto) {
			tBack[0] = Resources.Load("Prefabs/MainGame/Back01_01") as GameObject;
			tBack[1] = Resources.Load("Prefabs/MainGame/Back01_02") as GameObject;
			tBack[2] = Resources.Load("Prefabs/MainGame/Back01_03") as GameObject;
			
		} else {

			tBack[0] = Resources.Load("Prefabs/MainGame/" + csLoadingTableStage.stage.bg1[csLand.sectionSelect]) as GameObject;
			tBack[1] = Resources.Load("Prefabs/MainGame/" + csLoadingTableStage.stage.bg2[csLand.sectionSelect]) as GameObject;
			tBack[2] = Resources.Load("Prefabs/MainGame/" + csLoadingTableStage.stage.bg3[csLand.sectionSelect]) as GameObject;
		}

        MakeBacks(22.3f, 0, csInGamePlayerData.classPlayer.mode);
        MakeBacks(22.3f, 1, csInGamePlayerData.classPlayer.mode);
        MakeBacks(22.3f, 2, csInGamePlayerData.classPlayer.mode);
    }

    public void MakeBack(int num, int mode) {
        DeleteOld(num);
        MakeBacks(22.3f, num, mode);
    }

    private void DeleteOld(int num) {
        Destroy(oldBack[num]);

        oldBack[num] = newBack[num];
        // A fresh, empty container takes the promoted one's name and parent slot.
        newBack[num] = new GameObject("Back_New" + num);
        newBack[num].transform.parent = parentBack[num].transform;
    }

	/// <summary>
	/// Both containers are removed and no tiles are added. MakeDefaultBacks can refill the layer,
	/// since it positions tiles from the player rather than from tmpBack.
	/// </summary>
	public void DeleteAll(int num) {
		Destroy(oldBack[num]);
        Destroy(newBack[num]);

        newBack[num] = new GameObject("Back_New" + num);
        newBack[num].transform.parent = parentBack[num].transform;
	}

    private void MakeBacks(float width, int num, int mode) {
		// Places two tiles, each one width past the last. With the last tile at x = 10 and width
		// 22.3, tiles land at 32.3 and 54.6.
		for(int i=0;i<2;i++) {
		    local = tmpBack[num].transform.position;
		    pos.x = local.x + width; 
		    pos.y = 0;
		    pos.z = 0;

            switch (mode) {
                case 0: tmpBack[num] = Instantiate(tBack[num], pos, Quaternion.identity) as GameObject; break;
                case 1: tmpBack[num] = Instantiate(bossBack[num], pos, Quaternion.identity) as GameObject; break;
                case 2: tmpBack[num] = Instantiate(feverBack[num], pos, Quaternion.identity) as GameObject; break;
            }

			tmpBack[num].transform.parent = newBack[num].transform;
		}
		
	}
	
	public void MakeDefaultBacks(int num, int mode){

		for(int i=0;i<2;i++) {
		    // Tiles are anchored to the player; with the player at x = 0 they go to x = 4.0 and
		    // 26.3.
		    pos.x = Player.position.x + 4.0f + 22.3f * i;
		    pos.y = 0;
		    pos.z = 0;

            switch (mode) {
                case 0: tmpBack[num] = Instantiate(tBack[num], pos, Quaternion.identity) as GameObject; break;
                case 1: tmpBack[num] = Instantiate(bossBack[num], pos, Quaternion.identity) as GameObject; break;
                case 2: tmpBack[num] = Instantiate(feverBack[num], pos, Quaternion.identity) as GameObject; break;
            }

			tmpBack[num].transform.parent = newBack[num].transform;
		}
	}
}
