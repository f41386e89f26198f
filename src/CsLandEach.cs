/*
 * When a LANDDETECT collider touches this land piece, the piece turns off its own collider, asks
 * the shared CsLand manager to build the land at the current landNumber, and then moves that
 * counter on. The counter runs from 0 to 9 and then wraps to 0. Reaching 8 triggers a section
 * setup: the normal one in mode 0, and the boss one in modes 1 and 2. Any other mode does nothing.
 */
using UnityEngine;

public class CsLandEach : MonoBehaviour {
  private CsInGamePlayerData csInGamePlayerData;
  private CsLand csLand;

  // Use this for initialization
  private void Start () {
    csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
    csLand = GameObject.Find ("LandManager").GetComponent<CsLand>();
  }

  private void OnTriggerEnter (Collider coll) {
    switch (coll.tag) {
      case "LANDDETECT" :
      // The collider is disabled before building so that a second overlap from the same piece
      // cannot build land again.
      this.transform.collider.enabled = false;
      switch (csInGamePlayerData.classPlayer.mode) {
        case 0 :
        csLand.MakeLand(csLand.landNumber);
        // Trace: landNumber 7 builds land 7, becomes 8 and runs SectionSetting. At 9 it builds
        // land 9 and resets to 0 without incrementing.
        if (csLand.landNumber < 9) {
          csLand.landNumber++;
          if (csLand.landNumber == 8) {
            csLand.SectionSetting();
          }
        } else if (csLand.landNumber >= 9) {
          csLand.landNumber = 0;
        }
        break;
        case 1:
        csLand.MakeLand(csLand.landNumber);
        if (csLand.landNumber < 9) {
          csLand.landNumber += 1;
          if (csLand.landNumber == 8) {
            // Modes 1 and 2 follow the same wrap rule as mode 0 but call the boss setup at 8.
            csLand.BossSectionSetting();
          }
        } else if (csLand.landNumber >= 9) {
          csLand.landNumber = 0;
        }
        break;
        case 2:
        csLand.MakeLand(csLand.landNumber);
        if (csLand.landNumber < 9) {
          csLand.landNumber += 1;
          if (csLand.landNumber == 8) {
            csLand.BossSectionSetting();
          }
        } else if (csLand.landNumber >= 9) {
          csLand.landNumber = 0;
        }
        break;
      }
      break;
    }
  }
}
