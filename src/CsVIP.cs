/*
 * Keeps a child label named Level in step with the user's VIP grade by polling CsGlobalData from a
 * coroutine that Start launches.
 */
using UnityEngine;
using System.Collections;

public class CsVIP : MonoBehaviour {
	CsGlobalData csGlobalData;
	UILabel vipButtonLabel;

	void Start()
	{
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		vipButtonLabel = this.gameObject.transform.FindChild("Level").GetComponent<UILabel>();

		StartCoroutine(VIPLevel());
	}

	IEnumerator VIPLevel()
	{
		bool loop = true;

		// After one frame, the loop runs every 0.01 seconds: grade 3 shows as "03", and a grade of
		// 0 or less blanks the label.
		yield return null;

		while(loop)
		{
			if(csGlobalData.globalData.usergrade > 0)
			{
				vipButtonLabel.text = csGlobalData.globalData.usergrade.ToString("00");
			}
			else
			{
				vipButtonLabel.text = string.Empty;
			}

			yield return new WaitForSeconds(0.01f);
		}

		yield return null;
	}
}
