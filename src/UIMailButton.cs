/*
 * Loads the Lobby(Mail) scene 0.3 seconds after a click, then forces a garbage collection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UIMailButton : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    private void ButtonClick()
    {
        StartCoroutine("Go");
    }

    private IEnumerator Go()
    {
        yield return new WaitForSeconds(0.3f);

        Application.LoadLevel("Lobby(Mail)");
        System.GC.Collect();
    }
}
