/*
 * Decides at Awake whether the event popup shows: hidden once EventCheck is set, hidden for a day
 * after "don't show today" was ticked, otherwise shown.
 */
using UnityEngine;
using System;

public class CsEventPopupController : MonoBehaviour 
{
	public GameObject obEventPopup;

	void Awake()
	{
		if(CsLoginManager.Instance.EventCheck)
		{
			obEventPopup.SetActive(false);
			
			return;
		}
			
		if(null == obEventPopup)
		{
			Debug.LogError("obEventPopup is null!");
			
			return;
		}
		
		string strDateTime = PlayerPrefs.GetString("SaveEventPopupTime");

		if(!string.IsNullOrEmpty(strDateTime))
		{					
			DateTime datetime = DateTime.Parse(strDateTime);
			
			// Days counts whole days, so a time saved 23 hours ago still hides the popup; after 24
			// hours the key is cleared and the popup shows.
			if((DateTime.Now - datetime).Days >= 1) 
			{
				PlayerPrefs.DeleteKey("SaveEventPopupTime");
				
				obEventPopup.SetActive(true);
			}
			else
			{
				obEventPopup.SetActive(false);
			}
		}
		else
		{
			obEventPopup.SetActive(true);
		}
	}
}
