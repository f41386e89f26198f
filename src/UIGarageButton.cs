/*
 * Sets the button label if one is assigned, and loads the Lobby(Garage) scene 0.3 seconds after a
 * click before forcing a garbage collection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UIGarageButton : MonoBehaviour
{
    public UILabel m_labelButtonName;

    private void Start()
    {
        if (m_labelButtonName != null)
        {
            m_labelButtonName.text = "机器人设置";
        }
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

        Application.LoadLevel("Lobby(Garage)");
        System.GC.Collect();
    }
}
