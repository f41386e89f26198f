/// <summary>
/// Closes its popup and starts the PurchaseGameItem Work coroutine that Start found on
/// GameStartManager.
/// </summary>
public class CsItemBuyButton : UnityEngine.MonoBehaviour {
	PurchaseGameItem purchaseGameItem;

	void Start() {
		purchaseGameItem = UnityEngine.GameObject.Find("GameStartManager").GetComponent<PurchaseGameItem>();
	}
	
	void ButtonClick() {
		UnityEngine.Object.Destroy(gameObject.transform.root.gameObject);
		purchaseGameItem.StartCoroutine("Work");
	}
}
