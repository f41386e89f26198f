/// <summary>
/// Switches to the garnet purchase popup. On click it destroys any open gold or cube purchase popup
/// clone and this button's root, then opens the garnet popup only when no parts detail popup
/// exists.
/// </summary>
public class CsGarnetPurchasePopupOpen : UnityEngine.MonoBehaviour {
	UnityEngine.GameObject popup;

	void ButtonClick() {
		if(UnityEngine.GameObject.Find("GoldPurchasePopup(Clone)")) {
			UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("GoldPurchasePopup(Clone)"));
		}
		if(UnityEngine.GameObject.Find("CubePurchasePopup(Clone)")) {
			UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("CubePurchasePopup(Clone)"));
		}
		UnityEngine.Object.Destroy(gameObject.transform.root.gameObject);
		// Destroy is deferred to the end of the frame, so a parts detail popup destroyed just
		// above is still found here and stops the new popup from opening.
		if(!UnityEngine.GameObject.Find("PartsDetailPopup(Clone)")) {
			popup = UnityEngine.Resources.Load("Prefabs/Lobby/GarnetPurchasePopup") as UnityEngine.GameObject;
			UnityEngine.Object.Instantiate(popup, new UnityEngine.Vector3(0.0f, -0.5f, -1.0f), UnityEngine.Quaternion.identity);
		}
	}
}
