/*
 * When a LANDDETECT collider hits a background piece tagged MAP1, MAP2 or MAP3, the piece disables
 * its own collider and bumps the matching counter on the shared CsBack. On every second hit for a
 * tag, it asks CsBack.MakeBack to build the next background for layer 0, 1 or 2 with the current
 * game mode, then resets that counter. Modes 0, 1 and 2 run identical logic; other modes do
 * nothing.
 */
using UnityEngine;

public class CsMapEach : MonoBehaviour {
  private CsInGamePlayerData csInGamePlayerData;
  private CsBack csBack;
  private CsLand csLand;
  private CsLoadingTableStage csLoadingTableStage;

  // Use this for initialization
  private void Start () {
    csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
    csBack = GameObject.Find ("BackManager").GetComponent<CsBack>();
    csLand = GameObject.Find ("LandManager").GetComponent<CsLand>();
    csLoadingTableStage = GameObject.Find ("TableData").GetComponent<CsLoadingTableStage>();
  }

  private void OnTriggerEnter (Collider coll) {
    switch (coll.tag) {
      case "LANDDETECT" :
      // Turning the collider off stops one piece from being counted twice.
      this.transform.collider.enabled = false;
      switch (csInGamePlayerData.classPlayer.mode) {
        case 0 :
        if (this.transform.tag == "MAP1") {
          // The counter goes from 0 to 1 on the first hit. The next hit sees 1, builds, and resets
          // to 0, so a new background is built on every second piece.
          if (csBack.map1Count < 1) {
            csBack.map1Count += 1;
          } else if (csBack.map1Count >= 1) {
            // Layer index 0 pairs with MAP1, 1 with MAP2 and 2 with MAP3. The current mode is
            // passed along as-is.
            csBack.MakeBack (0, csInGamePlayerData.classPlayer.mode);
            csBack.map1Count = 0;
          }
        }
       if (this.transform.tag == "MAP2") {
          if (csBack.map2Count < 1) {
            csBack.map2Count += 1;
          } else if (csBack.map2Count >= 1) {
            csBack.MakeBack (1, csInGamePlayerData.classPlayer.mode);
            csBack.map2Count = 0;
          }
        }
        if (this.transform.tag == "MAP3") {
          if (csBack.map3Count < 1) {
            csBack.map3Count += 1;
          } else if (csBack.map3Count >= 1) {
            csBack.MakeBack (2, csInGamePlayerData.classPlayer.mode);
            csBack.map3Count = 0;
          }
        }
        break;
        // This branch repeats mode 0 exactly, so any change to one mode's handling has to be
        // copied to the other two.
        case 1 :
        if (this.transform.tag == "MAP1") {
          if (csBack.map1Count < 1) {
            csBack.map1Count += 1;
          } else if (csBack.map1Count >= 1) {
            csBack.MakeBack (0, csInGamePlayerData.classPlayer.mode);
            csBack.map1Count = 0;
          }
        }
       if (this.transform.tag == "MAP2") {
          if (csBack.map2Count < 1) {
            csBack.map2Count += 1;
          } else if (csBack.map2Count >= 1) {
            csBack.MakeBack (1, csInGamePlayerData.classPlayer.mode);
            csBack.map2Count = 0;
          }
        }
        if (this.transform.tag == "MAP3") {
          if (csBack.map3Count < 1) {
            csBack.map3Count += 1;
          } else if (csBack.map3Count >= 1) {
            csBack.MakeBack (2, csInGamePlayerData.classPlayer.mode);
            csBack.map3Count = 0;
          }
        }
        break;
        case 2 :
        if (this.transform.tag == "MAP1") {
          if (csBack.map1Count < 1) {
            csBack.map1Count += 1;
          } else if (csBack.map1Count >= 1) {
            csBack.MakeBack (0, csInGamePlayerData.classPlayer.mode);
            csBack.map1Count = 0;
          }
        }
       if (this.transform.tag == "MAP2") {
          if (csBack.map2Count < 1) {
            csBack.map2Count += 1;
          } else if (csBack.map2Count >= 1) {
            csBack.MakeBack (1, csInGamePlayerData.classPlayer.mode);
            csBack.map2Count = 0;
          }
        }
        if (this.transform.tag == "MAP3") {
          if (csBack.map3Count < 1) {
            csBack.map3Count += 1;
          } else if (csBack.map3Count >= 1) {
            csBack.MakeBack (2, csInGamePlayerData.classPlayer.mode);
            csBack.map3Count = 0;
          }
        }
        break;
      }
      break;
    }
  }
}
