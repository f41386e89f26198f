/// <summary>
/// Closes its popup and starts the PurchaseGold Work coroutine on CCS, which Start caches.
/// </summary>
public class CsGoldBuyButton : UnityEngine.MonoBehaviour {
	PurchaseGold purchaseGold;

	void Start() {
		purchaseGold = UnityEngine.GameObject.Find("CCS").GetComponent<PurchaseGold>();
	}
	void Update() {
	}
	
	void ButtonClick() {
		UnityEngine.Object.Destroy(gameObject.transform.root.gameObject);
		purchaseGold.StartCoroutine("Work");
	}
}
