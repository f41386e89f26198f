/*
 * Forwards ButtonClick to GameStartManager.LeftFriend, using the manager that Start finds by name.
 */
using UnityEngine;

public class CsLeftFriend : MonoBehaviour {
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
		gameStartManager.LeftFriend();
	}
}
