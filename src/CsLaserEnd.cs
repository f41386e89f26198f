/*
 * Runs the damaging laser beam that a CsLaserShoot warning starts. Each frame it scrolls with the
 * player's speed and hides itself while the player status is 7 or the land is in midMode. The
 * LaserEnd coroutine plays the Laser clip and opens the collider only for a short window.
 * OnTriggerEnter applies the att value that CsLaserShoot copied in, unless the player is
 * unbeatable.
 */
using UnityEngine;
using System.Collections;

public class CsLaserEnd : MonoBehaviour {
  private CsInGamePlayerData csInGamePlayerData;
  private CsPlayer csPlayer;
  private CsLand csLand;

  private tk2dAnimatedSprite animatedSprite;
  
  Vector3 moveVelocity = Vector3.zero;
  private float speed;

  string clipname = "Laser";

  Vector3 pos = Vector3.zero;

  /// <summary>
  /// CsLaserShoot sets this before starting LaserEnd; it is subtracted from the current character's
  /// hp on a hit.
  /// </summary>
  public float att;

  // Use this for initialization
  private void Start () {
    csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
    csPlayer = GameObject.Find ("Player").GetComponent<CsPlayer>();
    csLand = GameObject.Find ("LandManager").GetComponent<CsLand>();

    animatedSprite = this.GetComponent<tk2dAnimatedSprite>();
  }

  // Update is called once per frame
  private void Update () {
    if (Time.timeScale != 0) {
      // Nothing here turns the mesh or collider back on when the condition ends; CsLaserShoot
      // re-shows the mesh and LaserEnd reopens the collider.
      if (csPlayer.characterStatus == 7 || csLand.midMode) {
        this.gameObject.GetComponent<MeshRenderer>().enabled = false;
        this.gameObject.collider.enabled = false;
      }

      // Status 7 uses +5 in the x term instead of -1. Example: jump 0, characterSpeed 10 gives x =
      // 0 - 1 + 0.5 = -0.5, then times 10 for -5 units per second.
      if (csPlayer.characterStatus == 7) {
        speed = 5f;
      } else {
        speed = -1f;
      }

      if (csPlayer.startBackground >= 1 && !csPlayer.isDead) {
        moveVelocity.x = csPlayer.characterJump + speed + csPlayer.characterSpeed * 0.05f;
        this.transform.Translate (csPlayer.characterSpeed * moveVelocity * Time.smoothDeltaTime);
      }
    }
  }

  public IEnumerator LaserEnd () {
    animatedSprite.PlayFromFrame (clipname, 0);
    this.gameObject.collider.enabled = false;
    yield return null;
    // When active, the timeline is a 0.5 s wait, the collider on for 0.2 s, then the mesh hidden
    // 0.3 s later, about one second after the clip starts.
    if (csPlayer.characterStatus != 7 && !csLand.midMode) {
      yield return new WaitForSeconds (0.5f);
      this.gameObject.collider.enabled = true;
      yield return new WaitForSeconds (0.2f);
      this.gameObject.collider.enabled = false;
      yield return new WaitForSeconds (0.3f);
      this.gameObject.GetComponent<MeshRenderer>().enabled = false;
    } else {
      this.gameObject.GetComponent<MeshRenderer>().enabled = false;
      this.gameObject.collider.enabled = false;
    }
  }

  private void OnTriggerEnter (Collider coll) {
    // With a shield up, the shield is removed and no hp is lost. callFriend also skips the hp
    // loss, and Attacked runs in every case.
    if (coll.CompareTag ("PLAYER") && !csPlayer.unbeatable) {
      if (!csPlayer.isShield) {
        if (!csPlayer.callFriend) {
          csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] -= att;
        }
        csPlayer.StartCoroutine ("Attacked");
      } else {
        csPlayer.GetComponent<CsPlayer>().DeleteShieldEffect ();
        csPlayer.StartCoroutine ("Attacked");
      }
    }
  }
}
