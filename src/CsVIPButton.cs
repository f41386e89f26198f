/*
 * Switches the VIP panel between its button list and its benefit pages. VIPGrade takes the clicked
 * object's name. BenefitButton hides the six list buttons and shows the page for the user's grade
 * along with the arrows. BenefittedButton restores the list and hides the arrows. In both cases
 * the clicked button hides itself, and both rely on CsVIPInfo.DeletePage to clear the pages and
 * reset its page counter.
 */
using UnityEngine;

public class CsVIPButton : MonoBehaviour {
	Transform globalData;
	string name;

	void Start()
	{

	}

	void Update()
	{

	}

	void ButtonClick()
	{
		VIPGrade(gameObject.name);
	}

	public void VIPGrade(string objectname)
	{
		globalData = GameObject.Find("GlobalData").transform;

		// Drops the last 20 characters of the root object's name to get the prefix of the list
		// buttons. The root name must therefore be at least 20 characters long, or Substring
		// throws.
		name = transform.root.gameObject.name.Substring(0, transform.root.gameObject.name.Length-20);

		// Hiding every page first and resetting CsVIPInfo's counter keeps the page shown below in
		// step with the one LefrButton and RightButton will move from.
		transform.root.FindChild("Panel1/VIP").gameObject.GetComponent<CsVIPInfo>().DeletePage();

		switch(objectname)
		{
			case "BenefitButton":
				transform.root.transform.FindChild("Panel1/" + name + "Button1").gameObject.SetActive(false);
				transform.root.transform.FindChild("Panel1/" + name + "Button2").gameObject.SetActive(false);
				transform.root.transform.FindChild("Panel1/" + name + "Button3").gameObject.SetActive(false);
				transform.root.transform.FindChild("Panel1/" + name + "Button4").gameObject.SetActive(false);
				transform.root.transform.FindChild("Panel1/" + name + "Button5").gameObject.SetActive(false);
				transform.root.transform.FindChild("Panel1/" + name + "Button6").gameObject.SetActive(false);

				// Grades 0 and 1 open Page2, the first benefit page; grade 4 opens Page4.
				if(globalData.GetComponent<CsGlobalData>().globalData.usergrade < 2)
				{
					transform.root.transform.FindChild("Panel1/VIP/Page2").gameObject.SetActive(true);	
				}
				else
				{
					transform.root.transform.FindChild("Panel1/VIP/Page" + globalData.GetComponent<CsGlobalData>().globalData.usergrade.ToString()).gameObject.SetActive(true);	
				}

				transform.root.transform.FindChild("Panel1/VIP/BenefittedButton").gameObject.SetActive(true);

				transform.root.transform.FindChild("Panel1/VIP/LeftButton").gameObject.SetActive(true);
				transform.root.transform.FindChild("Panel1/VIP/RightButton").gameObject.SetActive(true);

				gameObject.SetActive(false);
				break;
			case "BenefittedButton":
				transform.root.transform.FindChild("Panel1/" + name + "Button1").gameObject.SetActive(true);
				transform.root.transform.FindChild("Panel1/" + name + "Button2").gameObject.SetActive(true);
				transform.root.transform.FindChild("Panel1/" + name + "Button3").gameObject.SetActive(true);
				transform.root.transform.FindChild("Panel1/" + name + "Button4").gameObject.SetActive(true);
				transform.root.transform.FindChild("Panel1/" + name + "Button5").gameObject.SetActive(true);
				transform.root.transform.FindChild("Panel1/" + name + "Button6").gameObject.SetActive(true);

				transform.root.transform.FindChild("Panel1/VIP/BenefitButton").gameObject.SetActive(true);

				transform.root.transform.FindChild("Panel1/VIP/LeftButton").gameObject.SetActive(false);
				transform.root.transform.FindChild("Panel1/VIP/RightButton").gameObject.SetActive(false);

				transform.root.FindChild("Panel1/VIP").gameObject.GetComponent<CsVIPInfo>().DeletePage();

				gameObject.SetActive(false);
				break;
		}
	}
}
