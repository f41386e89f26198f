/*
 * Forwards ButtonClick to GameStartManager.RightFriend, using the manager that Start finds by
 * name.
 */
using UnityEngine;

public class CsRightFriend : MonoBehaviour {
	GameStartManager gameStartManager; 

	void Start()
	{
		gameStartManager = GameObject.Find("GameStartManager").GetComponent<GameStartManager>(); 
	}

	void Update()
	{

	}

	void ButtonClick()
	{
		gameStartManager.RightFriend();
	}
}
