/*
 * Scrolls a background layer each frame once CsLand reports load. The x speed depends on the
 * layer's tag, the game mode, and the player's startBackground phase: phase 1 uses MoveSky, phase
 * 2 uses ChoMoveSky, and any other value leaves the layer still. Both compute characterJump minus
 * a per-layer offset plus 5% of characterSpeed, then translate by that times characterSpeed plus
 * scrollSpeed.
 */
using UnityEngine;

public class CsMapMove : MonoBehaviour {
  private CsInGamePlayerData csInGamePlayerData;
  private CsPlayer csPlayer;
  private CsLand csLand;

  Vector3 moveVelocity = Vector3.zero;

  // Use this for initialization
  private void Start () {
    csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
    csPlayer = GameObject.Find ("Player").GetComponent<CsPlayer>();
    csLand = GameObject.Find ("LandManager").GetComponent<CsLand>();
  }

  // Update is called once per frame
  private void Update () {
    // Zero timeScale or land that is not yet loaded stops all scrolling.
    if (Time.timeScale != 0 && csLand.load) {
      if (csPlayer.startBackground == 1) {
        MoveSky ();
      } else if (csPlayer.startBackground == 2) {
        ChoMoveSky ();
      }
    }
  }

  /// <summary>
  /// Mode 0 subtracts 2, 2.4 and 3.06 for MAP1 to MAP3; modes 1 and 2 subtract 5, 6 and 9. MAP3
  /// always gets the largest offset.
  /// </summary>
  private void MoveSky () {
    switch (csInGamePlayerData.classPlayer.mode) {
      case 0 :
        // If the tag is none of the three, moveVelocity keeps its value from the previous frame,
        // which starts at zero.
        if (this.transform.tag == "MAP1") {
          moveVelocity.x = csPlayer.characterJump - 2f + csPlayer.characterSpeed * 0.05f;
        }
        if (this.transform.tag == "MAP2") {
          moveVelocity.x = csPlayer.characterJump - 2.4f + csPlayer.characterSpeed * 0.05f;
        }
        if (this.transform.tag == "MAP3") {
          moveVelocity.x = csPlayer.characterJump - 3.06f + csPlayer.characterSpeed * 0.05f;
        }
      break;
      case 1 :
        if (this.transform.tag == "MAP1") {
          moveVelocity.x = csPlayer.characterJump - 5f + csPlayer.characterSpeed * 0.05f;
        }
        if (this.transform.tag == "MAP2") {
          moveVelocity.x = csPlayer.characterJump - 6f + csPlayer.characterSpeed * 0.05f;
        }
        if (this.transform.tag == "MAP3") {
          moveVelocity.x = csPlayer.characterJump - 9f + csPlayer.characterSpeed * 0.05f;
        }
      break;
      case 2 :
        if (this.transform.tag == "MAP1") {
          moveVelocity.x = csPlayer.characterJump - 5f + csPlayer.characterSpeed * 0.05f;
        }
        if (this.transform.tag == "MAP2") {
          moveVelocity.x = csPlayer.characterJump - 6f + csPlayer.characterSpeed * 0.05f;
        }
        if (this.transform.tag == "MAP3") {
          moveVelocity.x = csPlayer.characterJump - 9f + csPlayer.characterSpeed * 0.05f;
        }
      break;
    }
    // Example: mode 0, MAP1, jump 0, characterSpeed 10, scrollSpeed 0 gives x = 0 - 2 + 0.5 =
    // -1.5, moved by 10 * -1.5 = -15 units per second.
    this.transform.Translate ((csPlayer.characterSpeed + csPlayer.scrollSpeed) * moveVelocity * Time.smoothDeltaTime);
  }

  /// <summary>
  /// All three modes use the same offsets here (4, 4.8 and 6.13), which are about twice mode 0's
  /// MoveSky values.
  /// </summary>
  private void ChoMoveSky () {
    switch (csInGamePlayerData.classPlayer.mode) {
      case 0 :
        if (this.transform.tag == "MAP1") {
          moveVelocity.x = csPlayer.characterJump - 4f + csPlayer.characterSpeed * 0.05f;
        }
        if (this.transform.tag == "MAP2") {
          moveVelocity.x = csPlayer.characterJump - 4.8f + csPlayer.characterSpeed * 0.05f;
        }
        if (this.transform.tag == "MAP3") {
          moveVelocity.x = csPlayer.characterJump - 6.13f + csPlayer.characterSpeed * 0.05f;
        }
      break;
      case 1 :
        if (this.transform.tag == "MAP1") {
          moveVelocity.x = csPlayer.characterJump - 4f + csPlayer.characterSpeed * 0.05f;
        }
        if (this.transform.tag == "MAP2") {
          moveVelocity.x = csPlayer.characterJump - 4.8f + csPlayer.characterSpeed * 0.05f;
        }
        if (this.transform.tag == "MAP3") {
          moveVelocity.x = csPlayer.characterJump - 6.13f + csPlayer.characterSpeed * 0.05f;
        }
      break;
      case 2 :
        if (this.transform.tag == "MAP1") {
          moveVelocity.x = csPlayer.characterJump - 4f + csPlayer.characterSpeed * 0.05f;
        }
        if (this.transform.tag == "MAP2") {
          moveVelocity.x = csPlayer.characterJump - 4.8f + csPlayer.characterSpeed * 0.05f;
        }
        if (this.transform.tag == "MAP3") {
          moveVelocity.x = csPlayer.characterJump - 6.13f + csPlayer.characterSpeed * 0.05f;
        }
      break;
    }
    // Example: MAP3, jump 0, characterSpeed 10, scrollSpeed 2 gives x = -6.13 + 0.5 = -5.63, moved
    // by 12 * -5.63 = -67.56 units per second.
    this.transform.Translate ((csPlayer.characterSpeed + csPlayer.scrollSpeed) * moveVelocity * Time.smoothDeltaTime);
  }
}
