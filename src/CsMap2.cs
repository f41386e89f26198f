/*
 * At Start, takes the scene's Map01_2_Start and Map01_2_Old objects. It destroys the old one,
 * keeps the start map as the new old one, and creates an empty Map01_2_Start parent. It then
 * spawns two copies of maps[0] under that parent, each placed 22.2 units right of the previous
 * one.
 */
using UnityEngine;

public class CsMap2 : MonoBehaviour {
  public GameObject[] maps;
  private GameObject newMap;
  private GameObject oldMap;
  private GameObject tmpMap;

  private int mapNumber = 2;

  // Use this for initialization
  private void Start () {
    newMap = GameObject.Find ("Map01_2_Start") as GameObject;
    oldMap = GameObject.Find ("Map01_2_Old") as GameObject;
    tmpMap = newMap;

    MakeMap ();
  }

  private void MakeMap () {
    DeleteOld ();
    MakeMaps ();
  }

  private void DeleteOld () {
    Destroy (oldMap);
    oldMap = newMap;
    // The fresh parent sits at the origin, so the children's local x equals their world x for the
    // next offset.
    newMap = new GameObject ("Map01_2_Start");
  }

  private void MakeMaps () {
    GameObject tmpPrefab = maps[0];
    for (int i = 0; i < mapNumber; i++) {
      Vector3 v = Vector3.zero;
      // Example: a start map at x 0 gives copies at 22.2 and 44.4, both lowered to y -2.5.
      v = new Vector3 (tmpMap.transform.localPosition.x + 22.2f, -2.5f, 0);
      tmpMap = Instantiate (tmpPrefab, v, Quaternion.identity) as GameObject;
      tmpMap.transform.parent = newMap.transform;
    }
  }
}
