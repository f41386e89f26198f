/// <summary>
/// Closes its popup. When SettingManager holds a couponcode other than the empty string, it also
/// starts CouponRegister's Work coroutine with that code. An empty code only closes the popup.
/// </summary>
public class CsCouponButton : UnityEngine.MonoBehaviour {
	SettingManager settingManager;
	CouponRegister couponRegister;

	void Start() {
		settingManager = UnityEngine.GameObject.Find("SettingManager").GetComponent<SettingManager>();
		couponRegister = UnityEngine.GameObject.Find("SettingManager").GetComponent<CouponRegister>();
	}
	void Update() {
	}
	
	void ButtonClick() {
		UnityEngine.Object.Destroy(gameObject.transform.root.gameObject);
		if(settingManager.couponcode != string.Empty) {
			couponRegister.StartCoroutine("Work", settingManager.couponcode);
		}
	}
}
