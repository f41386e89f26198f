/*
 * Counts LANDDETECT hits on these land pieces in CsLand's shared midLandCount. On every second hit
 * it resets the count to 0 and starts CsLand's StageChange coroutine.
 */
using UnityEngine;

public class CsLoadMapEach : MonoBehaviour {
  private CsLand csLand;
  private Transform landManager;

  // Use this for initialization
  private void Start () {
    csLand = GameObject.Find ("LandManager").GetComponent<CsLand>();
    landManager = GameObject.Find ("LandManager").transform;
  }

  private void OnTriggerEnter (Collider coll) {
    switch (coll.tag) {
      case "LANDDETECT" :
      // The collider is turned off so that each piece is counted only once.
      this.transform.collider.enabled = false;
      csLand.midLandCount += 1;
      if (csLand.midLandCount > 1) {
        csLand.midLandCount = 0;
        landManager.GetComponent<CsLand>().StartCoroutine ("StageChange");
      }
      break;
    }
  }
}
