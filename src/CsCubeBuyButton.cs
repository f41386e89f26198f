/// <summary>
/// Closes its popup and starts the PurchasePlayPoint Work coroutine on the CCS object that Start
/// looks up.
/// </summary>
public class CsCubeBuyButton : UnityEngine.MonoBehaviour {
	PurchasePlayPoint purchasePlayPoint;

	void Start() {
		purchasePlayPoint = UnityEngine.GameObject.Find("CCS").GetComponent<PurchasePlayPoint>();
	}
	void Update() {
	}
	
	void ButtonClick() {
		UnityEngine.Object.Destroy(gameObject.transform.root.gameObject);
		purchasePlayPoint.StartCoroutine("Work");
	}
}
