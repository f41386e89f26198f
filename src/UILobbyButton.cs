/*
 * Returns to the Lobby(Main) scene 0.3 seconds after a click, then forces a garbage collection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UILobbyButton : MonoBehaviour
{
    CsInGamePlayerData csInGamePlayerData;
    private bool oneTimeCheck;

    private void Start()
    {
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        // 씬처리 두번함으로 변수 처리
        oneTimeCheck = true;
    }

    private void ButtonClick()
    {
        // Only the first click counts, even during the tutorial when no load starts. This stops a
        // second click from loading the scene twice.
        if (oneTimeCheck == true)
        {
            oneTimeCheck = false;
            if (!csInGamePlayerData.classPlayer.isTuto)
            {
                StartCoroutine("Go");
            }
        }
    }

    private IEnumerator Go()
    {
        yield return new WaitForSeconds(0.3f);

        Application.LoadLevel("Lobby(Main)");
        System.GC.Collect();
    }
}
