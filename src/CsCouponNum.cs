/*
 * Copies this object's UILabel text into SettingManager.couponcode every frame, so the manager
 * always holds the current coupon text.
 */
using UnityEngine;

public class CsCouponNum : MonoBehaviour {

	private SettingManager settingManager;
	private UILabel label;

	// Use this for initialization
	void Start () {
		settingManager = GameObject.Find("SettingManager").GetComponent<SettingManager>();
		label = gameObject.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		settingManager.couponcode = label.text;
	}
}
