/*
 * Keeps a gift-exchange button label in step with the player's active count from the GlobalData
 * object, rewriting it every frame. A click starts the Work coroutine, by name, on the lobby's
 * ActivePointChange component.
 */
using UnityEngine;

public class CsActivePointGetGiftButton : MonoBehaviour
{
    private CsInGamePlayerData csInGamePlayerData;
    private ActivePointChange activePointChange;

    UILabel activeCount;
    public UILabel nonactivecount;

    // Use this for initialization
    private void Start()
    {
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        activePointChange = GameObject.Find("LobbyMainManager").GetComponent<ActivePointChange>();
        activeCount = gameObject.transform.FindChild("Label").GetComponent<UILabel>();
        activeCount.text = "交换礼品 X " + csInGamePlayerData.classPlayer.useractivecount;
    }
	
	// Update is called once per frame
	private void Update ()
    {
        activeCount.text = "交换礼品 X " + csInGamePlayerData.classPlayer.useractivecount;
    }

    private void ButtonClick()
    {
        // The coroutine runs on activePointChange, not on this button, so it keeps going even if
        // the button is disabled.
        activePointChange.StartCoroutine("Work");
    }
}
