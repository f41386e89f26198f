/// <summary>
/// Closes its popup, then starts the PurchaseCharacter Work coroutine that Start found on
/// GarageManager.
/// </summary>
public class CsCharBuyButton : UnityEngine.MonoBehaviour {
	PurchaseCharacter purchaseCharacter;

	void Start() {
		purchaseCharacter = UnityEngine.GameObject.Find("GarageManager").GetComponent<PurchaseCharacter>();
	}
	void Update() {
	}
	
	void ButtonClick() {
		UnityEngine.Object.Destroy(gameObject.transform.root.gameObject);
		purchaseCharacter.StartCoroutine("Work");
	}
}
