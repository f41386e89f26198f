/*
 * Shows a laser warning that scrolls with the player and then fires the linked laser beam. CsLaser
 * sets att, enables the mesh and starts Shoot. One second later Shoot hides the warning, shows the
 * laser object, passes att to its CsLaserEnd and starts LaserEnd. If the player status is 7 or
 * midMode is on, the warning is hidden instead of firing.
 */
using UnityEngine;
using System.Collections;

public class CsLaserShoot : MonoBehaviour {
  private CsPlayer csPlayer;
  private CsLand csLand;

  public GameObject laser;
  public float att;
  private tk2dAnimatedSprite animatedSprite;

  Vector3 moveVelocity = Vector3.zero;
  private float speed;

  string clipname = "LaserCaution";

  Vector3 pos = Vector3.zero;

  // Use this for initialization
  private void Start () {
    csPlayer = GameObject.Find ("Player").GetComponent<CsPlayer>();
    csLand = GameObject.Find ("LandManager").GetComponent<CsLand>();

    animatedSprite = this.GetComponent<tk2dAnimatedSprite>();
  }

  // Update is called once per frame
  private void Update () {
    if (Time.timeScale != 0) {
      if (csPlayer.characterStatus == 7 || csLand.midMode) {
        this.gameObject.GetComponent<MeshRenderer>().enabled = false;
      }

      if (csPlayer.characterStatus == 7) {
        speed = 5f;
      } else {
        speed = -1f;
      }

      if (csPlayer.startBackground >= 1 && !csPlayer.isDead) {
        moveVelocity.x = csPlayer.characterJump + speed + csPlayer.characterSpeed * 0.05f;
        this.transform.Translate (csPlayer.characterSpeed * moveVelocity * Time.smoothDeltaTime);
      }

      // Z is pinned to -1.5 after each move, so the warning keeps a fixed depth whatever Translate
      // does.
      pos = this.transform.position;
      pos.z = -1.5f;
      this.transform.position = pos;

    }
  }
  
  public IEnumerator Shoot () {
    animatedSprite.PlayFromFrame (clipname, 0);
    // The status check runs one frame after the clip starts and only once, so a status change
    // during the one-second wait does not cancel the shot.
    yield return null;
    if (csPlayer.characterStatus != 7 && !csLand.midMode) {
      yield return new WaitForSeconds (1f);
      this.gameObject.GetComponent<MeshRenderer>().enabled = false;
      laser.GetComponent<MeshRenderer>().enabled = true;
      laser.GetComponent<CsLaserEnd>().att = att;
      laser.GetComponent<CsLaserEnd>().StartCoroutine ("LaserEnd");
    } else {
      this.gameObject.GetComponent<MeshRenderer>().enabled = false;
    }
  }
}
