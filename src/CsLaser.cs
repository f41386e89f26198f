/*
 * Drives a laser trap monster. On Start it finds the shared objects, tags its Body child as an
 * enemy attack, and looks up its attack value in the monster table. When the player touches it, it
 * passes that value to one of four LaserCaution objects chosen from its name, shows that object's
 * mesh, starts its Shoot coroutine, and destroys itself. Touching SPEEDSKILL destroys it without
 * firing.
 */
using UnityEngine;

public class CsLaser : MonoBehaviour {
  private Transform tableData;
  private CsInGamePlayerData csInGamePlayerData;
  private CsSound csSound;
  private CsLand csLand;

  private int num;
  private float att;

  private Transform attBox;

  // Use this for initialization
  private void Start () {
    tableData = GameObject.Find ("TableData").transform;
    csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
    csSound = GameObject.Find ("Main Camera/SoundManager").GetComponent<CsSound>();
    csLand = GameObject.Find ("LandManager").GetComponent<CsLand>();

    attBox = this.transform.Find ("Body");

    // The Body child is optional; if it is missing, no tag is set and setup continues.
    if (attBox != null) {
      attBox.tag = "ENEMYATTACK";
    }

    DetectTable ();
  }

  private void DetectTable () {
    // The first four characters of the object name are matched against monster.index. If nothing
    // matches, num stays 0 and row 0's attack is used. A name shorter than four characters makes
    // Substring throw.
    for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.count; i++) {
      if (tableData.GetComponent<CsLoadingTableMob>().monster.index[i] == this.gameObject.name.Substring (0, 4)) {
        num = i;
        break;
      }
    }

    // Stages up to 7 use the base attack. Each stage past 7 adds half of the base. Example: base
    // 10 at stage 9 gives 10 + 10 * 0.5 * 2 = 20.
    if (csInGamePlayerData.classPlayer.currentstage <= 7) {
      att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num];
    } else if (csInGamePlayerData.classPlayer.currentstage > 7) {
      int stageInfo = csInGamePlayerData.classPlayer.currentstage - 7;
      att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num] + (tableData.GetComponent<CsLoadingTableMob>().monster.att[num] * 0.5f * stageInfo);
    }
  }

  private void OnTriggerEnter (Collider coll) {
    if (coll.CompareTag ("PLAYER")) {
      // In midMode only the alert sound is skipped; the caution is still started.
      if (!csLand.midMode) {
        csSound.LaserAlert ();
      }
      // The fourth character of the name picks the lane: 1 and 5 go to caution 1, 2 and 6 to
      // caution 2, and so on. Any other character fires nothing, but the object is still
      // destroyed.
      switch (this.name.Substring (3, 1)) {
        case "1" :
        case "5" :
        GameObject.Find ("LaserCaution1").GetComponent<CsLaserShoot>().att = att;
        GameObject.Find ("LaserCaution1").GetComponent<MeshRenderer>().enabled = true;
        GameObject.Find ("LaserCaution1").GetComponent<CsLaserShoot>().StartCoroutine ("Shoot");
        break;
        case "2" :
        case "6" :
        GameObject.Find ("LaserCaution2").GetComponent<CsLaserShoot>().att = att;
        GameObject.Find ("LaserCaution2").GetComponent<MeshRenderer>().enabled = true;
        GameObject.Find ("LaserCaution2").GetComponent<CsLaserShoot>().StartCoroutine ("Shoot");
        break;
        case "3" :
        case "7" :
        GameObject.Find ("LaserCaution3").GetComponent<CsLaserShoot>().att = att;
        GameObject.Find ("LaserCaution3").GetComponent<MeshRenderer>().enabled = true;
        GameObject.Find ("LaserCaution3").GetComponent<CsLaserShoot>().StartCoroutine ("Shoot");
        break;
        case "4" :
        case "8" :
        GameObject.Find ("LaserCaution4").GetComponent<CsLaserShoot>().att = att;
        GameObject.Find ("LaserCaution4").GetComponent<MeshRenderer>().enabled = true;
        GameObject.Find ("LaserCaution4").GetComponent<CsLaserShoot>().StartCoroutine ("Shoot");
        break;
      }
      Destroy (this.gameObject);
    } else if (coll.CompareTag ("SPEEDSKILL")) {
      Destroy (this.gameObject);
    }
  }
}
