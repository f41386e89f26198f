/*
 * Sends ButtonClick to LefrButton on the CsVIPInfo under the root's Panel1/VIP.
 */
using UnityEngine;

public class CsVIPLeftButton : MonoBehaviour {
	void Start()
	{
		
	}

	void Update()
	{

	}

	void ButtonClick()
	{
		transform.root.transform.FindChild("Panel1/VIP").gameObject.GetComponent<CsVIPInfo>().LefrButton();
	}
}
