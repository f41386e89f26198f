/*
 * Opens the shop 0.3 s after a click and records which character to show: the current one in the
 * main lobby, otherwise the one being selected.
 */
using UnityEngine;
using System.Collections;

public class UIShopButton : MonoBehaviour {
	
    private CsInGamePlayerData csInGamePlayerData;
    private bool oneTimeCheck;

    // Use this for initialization
    void Start ()
    {
        csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData> ();
        oneTimeCheck = true;
    }

    void ButtonClick ()
    {
        // Only the first click is handled. In the tutorial the index is still set, but no scene
        // loads and the flag stays false.
        if (oneTimeCheck) {
            oneTimeCheck = false;
            if (Application.loadedLevelName.Equals ("Lobby(Main)")) {
                csInGamePlayerData.iShowChaIndex = csInGamePlayerData.classPlayer.currentChar;
            } else {
                csInGamePlayerData.iShowChaIndex = csInGamePlayerData.classPlayer.selectingChar;
            }
            if (!csInGamePlayerData.classPlayer.isTuto) {
                StartCoroutine ("Go");
            }
        }
    }

    IEnumerator Go ()
    {
        yield return new WaitForSeconds (0.3f);
        Application.LoadLevel ("Lobby(Shop)");
	
        System.GC.Collect ();
    }
}
