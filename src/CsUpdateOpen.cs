/*
 * Opens the game's store page through Application.OpenURL when ButtonClick runs.
 */
using UnityEngine;

public class CsUpdateOpen : MonoBehaviour {

	void ButtonClick() 
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.Evdevan.RoboSmash");
	}
}
