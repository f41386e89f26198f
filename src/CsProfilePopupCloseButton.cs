using UnityEngine;

public class CsProfilePopupCloseButton : MonoBehaviour {

	private MainManager mainManager;
	public UILabel la;
	
	// Use this for initialization
	void Start () {
		// "LobbyMainManager" must exist when Start runs, or the click will throw.
		mainManager = GameObject.Find("LobbyMainManager").GetComponent<MainManager>();
		if (null != la) {
			la.text = "确认";
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ButtonClick () {
		// UserCharacterDelete is called before the popup's root is destroyed.
		mainManager.UserCharacterDelete();
		Destroy(gameObject.transform.root.gameObject);
	}
}
