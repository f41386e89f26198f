/*
 * On click, finds CsTextPopup on the "Crayg" object and opens its coupon popup, passing
 * "CsCouponButton" and true.
 */
using UnityEngine;

public class CsCouponQuestion : MonoBehaviour {
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void ButtonClick(){
		CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup>();
		csTextPopup.CouponPopup ("CsCouponButton", true);
	}

}
