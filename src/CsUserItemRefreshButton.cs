using UnityEngine;

public class CsUserItemRefreshButton : MonoBehaviour {
	
	private UserItemInfo userItemInfo;
	private GameStartManager gameStartManager;
	
	// Use this for initialization
	void Start () {
		userItemInfo = GameObject.Find("GameStartManager").GetComponent<UserItemInfo>();
		gameStartManager = GameObject.Find("GameStartManager").GetComponent<GameStartManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// This reloads the whole scene to refresh items. The managers looked up in Start are not used
	/// for this.
	/// </summary>
	void ButtonClick () {
		Application.LoadLevel("Lobby(GameStart)");
	}
}
