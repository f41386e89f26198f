/*
 * Toggles pause. At normal speed it spawns the pause popup prefab and freezes time; when time is
 * frozen it destroys the popup clone, found by name, and resumes.
 */
using UnityEngine;

/// <summary>
/// Game pause popup 화면
/// </summary>
public class UIPause : MonoBehaviour {

	public GameObject pausePopup;

	public void ButtonClick()
	{
		if(Time.timeScale == 1)
		{
			pausePopup = Instantiate(Resources.Load("Prefabs/Lobby/PausePopup"), new Vector3(0, 0, -4), Quaternion.identity) as GameObject;
			Time.timeScale = 0;
		}
		else if(Time.timeScale == 0)
		{
			Destroy (GameObject.Find ("PausePopup(Clone)"));
			pausePopup = null;
			Time.timeScale = 1;
		}
		
	}
}
