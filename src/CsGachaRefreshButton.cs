/// <summary>
/// Closes its popup and starts UserGachaRefresh's Work coroutine on ShopManager, passing the fixed
/// argument "AQC0001" by name.
/// </summary>
public class CsGachaRefreshButton : UnityEngine.MonoBehaviour {
	UserGachaRefresh userGachaRefresh;

	void Start() {
		userGachaRefresh = UnityEngine.GameObject.Find("ShopManager").GetComponent<UserGachaRefresh>();
	}
	void Update() {
	}
	
	void ButtonClick() {
		UnityEngine.Object.Destroy(gameObject.transform.root.gameObject);
		userGachaRefresh.StartCoroutine("Work", "AQC0001");
	}
}
