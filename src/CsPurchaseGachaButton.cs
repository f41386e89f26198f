using UnityEngine;

public class CsPurchaseGachaButton : MonoBehaviour {

	private ShopManager shopManager;
	private PurchaseGacha purchaseGacha;
	
	// Use this for initialization
	void Start () {
		shopManager = GameObject.Find("ShopManager").GetComponent<ShopManager>();
		purchaseGacha = GameObject.Find("ShopManager").GetComponent<PurchaseGacha>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The root is destroyed first, but Destroy takes effect at the end of the frame, and the
	/// coroutine runs on ShopManager. So the purchase is not cut short by losing the popup.
	/// </summary>
	void ButtonClick () {
		Destroy(gameObject.transform.root.gameObject);
		purchaseGacha.StartCoroutine("Work", shopManager.type);
	}
}
