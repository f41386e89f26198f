/// <summary>
/// Each click loads the CubePurchasePopup prefab from Resources and instantiates a new copy at a
/// fixed position, leaving the current popup open.
/// </summary>
public class CsCubePurchaseOpen : UnityEngine.MonoBehaviour {
	UnityEngine.GameObject popup;

	void Start() {
	}

	void Update() {
	}

	void ButtonClick() {
		popup = UnityEngine.Resources.Load("Prefabs/Lobby/CubePurchasePopup") as UnityEngine.GameObject;
		UnityEngine.Object.Instantiate(popup, new UnityEngine.Vector3(0.0f, -0.5f, -1.0f), UnityEngine.Quaternion.identity);
	}
}
