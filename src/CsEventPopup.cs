/*
 * Event popup: unless CsLoginManager's EventCheck is already set, it labels the "don't show today"
 * option and loads its image; clicking opens a news page, the check toggles, and closing sets
 * EventCheck and destroys the popup.
 */
using UnityEngine;

public class CsEventPopup : MonoBehaviour 
{
	public UISprite spCheck;
	public UILabel exit_today_popup;
	
	bool bCheck = false;

	void Start ()
	{
		if(CsLoginManager.Instance.EventCheck) return;
		
		if(null != exit_today_popup)
			exit_today_popup.text = "今天不再提示";
		
		spCheck.enabled = false;
		
		StartCoroutine(CsUtil.SetProfileImage(gameObject, "http://cdn.game.example/EventImages/roboevent.png"));
	}

	void OnClick()
	{
		Application.OpenURL("http://news.game.example");
	}

	void OnCheck()
	{
		bCheck = !bCheck;
		
		if(null != spCheck)
			spCheck.enabled = bCheck;
	}

	void OnClose()
	{
		CsLoginManager.Instance.EventCheck = true;

		if(bCheck)
		{	
			// Saved as DateTime.Now.ToString() text, which CsEventPopupController reads back with
			// DateTime.Parse to hide the popup for a day.
			PlayerPrefs.SetString("SaveEventPopupTime", System.DateTime.Now.ToString());
		}
		
		Destroy(gameObject);
	}
}
