using UnityEngine;

public class UIPartInit : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The reset reloads the whole scene, so Start runs again and rebuilds everything.
    /// </summary>
    void ButtonClick()
    {

        Application.LoadLevel("Lobby(PartSetting)");

    }
}
