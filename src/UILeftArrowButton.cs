/*
 * Finds the CsShowPart on the PartSettingManager object at Start, and ButtonClick calls its
 * PartLeftMove.
 */
using UnityEngine;

public class UILeftArrowButton : MonoBehaviour
{
    private CsShowPart csShowPart;

    void Start()
    {
        csShowPart = GameObject.Find("PartSettingManager").GetComponent<CsShowPart>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void ButtonClick()
    {

        csShowPart.PartLeftMove();
    }
}
