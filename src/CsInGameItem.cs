/*
 * Spawns reward pickups at a given position. MakeCoin maps reward codes to entries of items: 101
 * to 104 go to items 0 to 3, 201 to 206 go to items 4 to 9, and 1000 goes to items 10, so items
 * needs at least 11 entries. MakeCoinPack loads the prefab by path instead.
 */
using UnityEngine;

public class CsInGameItem : MonoBehaviour {
	
	public GameObject[] items;
	
	public void MakeCoin(Vector3 pos, int rewordIndex) {
		
		// Any code not listed below falls back to items[0].
		GameObject item = items[0];
		
		switch(rewordIndex) {
			
			case 101:
				item = items[0];
				
				break;
				
			case 102:
				item = items[1];
				
				break;
			
			case 103:
				item = items[2];
				
				break;
				
			case 104:
				item = items[3];
				
				break;
			
			case 201:
				item = items[4];
				
				break;
				
			case 202:
				item = items[5];
				
				break;
				
			case 203:
				item = items[6];
				
				break;
				
			case 204:
				item = items[7];
				
				break;
			
			case 205:
				item = items[8];
				
				break;
				
			case 206:
				item = items[9];
				
				break;
				
			case 1000:
				item = items[10];
				
				break;
				
		}
		
		Instantiate(item, pos, Quaternion.identity);
		
	}
	
	public void MakeCoinPack(Vector3 pos, int rewordIndex) {
		
		// The code becomes the prefab name, for example 5 loads "Prefabs/MainGame/5" from
		// Resources.
		GameObject item = Instantiate(Resources.Load("Prefabs/MainGame/" + rewordIndex), pos, Quaternion.identity) as GameObject;
		
	}
	
}
