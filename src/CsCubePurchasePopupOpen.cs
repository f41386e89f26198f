/// <summary>
/// Replaces the current popup with the cube purchase popup. It loads the prefab, destroys this
/// button's root, then instantiates the prefab at the fixed lobby position.
/// </summary>
public class CsCubePurchasePopupOpen : UnityEngine.MonoBehaviour {
	UnityEngine.GameObject popup;

	void Start() {
	}

	void Update() {
	}

	void ButtonClick() {
		popup = UnityEngine.Resources.Load("Prefabs/Lobby/CubePurchasePopup") as UnityEngine.GameObject;
		UnityEngine.Object.Destroy(gameObject.transform.root.gameObject);
		UnityEngine.Object.Instantiate(popup, new UnityEngine.Vector3(0.0f, -0.5f, -1.0f), UnityEngine.Quaternion.identity);
	}
}
