/// <summary>
/// Replaces this button's popup with a new gold purchase popup. The root is destroyed after the new
/// instance is created at the fixed position.
/// </summary>
public class CsGoldPurchasePopupOpen : UnityEngine.MonoBehaviour {
	UnityEngine.GameObject popup;

	void Start() {
	}

	void Update() {
	}

	void ButtonClick() {
		popup = UnityEngine.Resources.Load("Prefabs/Lobby/GoldPurchasePopup") as UnityEngine.GameObject;
		UnityEngine.Object.Instantiate(popup, new UnityEngine.Vector3(0.0f, -0.5f, -1.0f), UnityEngine.Quaternion.identity);
		UnityEngine.Object.Destroy(gameObject.transform.root.gameObject);
	}
}
