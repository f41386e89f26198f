/*
 * Shows a pause popup and freezes game time when the app goes to the background during scene 100.
 */
using UnityEngine;

public class CsApp : MonoBehaviour
{
    private CsInGamePlayerData csInGamePlayerData;
    private GameObject pausePopup = null;

    // Use this for initialization
    void Start()
    {
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
    }

    // Update is called once per frame
    void Update()
    {		
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // 게임종료
            if (csInGamePlayerData.classPlayer.currentscenenum == 100 && Time.timeScale == 1)
            {
                // The timeScale 1 check stops a second popup from spawning while the game is
                // already frozen; the popup is placed at z -4.
                pausePopup = Instantiate(Resources.Load("Prefabs/Lobby/PausePopup"), new Vector3(0, 0, -4), Quaternion.identity) as GameObject;

                Time.timeScale = 0;
            }
        }
        else
        {
        }

    }
}
