/*
 * Starts the game in two steps. A click outside the tutorial arms the load flag after 0.3 seconds,
 * and Update then waits until PlayWithFriend reports it has loaded before running GameStart's Work
 * once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UIGameStartButton : MonoBehaviour
{
    CsInGamePlayerData csInGamePlayerData;

    GameStart gameStart;
    /// <summary>
    /// Once set, onebutton blocks re-arming on later clicks; Start resets it to false.
    /// </summary>
    public bool onebutton;

    private bool load;

    private void Start()
    {
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        gameStart = GameObject.Find("GameStartManager").GetComponent<GameStart>();

        load = false;
        onebutton = false;
    }

    private void Update()
    {
        // Clearing load before starting Work makes each armed click trigger Work only once.
        if (gameStart.GetComponent<PlayWithFriend>().GetIsLoad() && load)
        {
            load = false;
            gameStart.StartCoroutine("Work");
            System.GC.Collect();
        }
    }

    private void ButtonClick()
    {
        if (!csInGamePlayerData.classPlayer.isTuto)
        {
            StartCoroutine("Go");
        }
    }

    private IEnumerator Go()
    {
        yield return new WaitForSeconds(0.3f);
        if (!load && !onebutton)
        {
            load = true;
            onebutton = true;
        }
    }
}
