/*
 * Runs a terms-consent popup in which two check buttons toggle their tick sprites, and the OK
 * button is enabled only while both ticks are shown. Confirming saves CONDITION_APPLY to
 * PlayerPrefs, messages the receive target and destroys the popup. Two other buttons open the
 * terms page and the privacy page in the browser.
 */
using UnityEngine;

public class CsConditionsPopup : MonoBehaviour {

    public GameObject m_obReciveTarget;
     
    public UIButton ButtonOK;
	public UISprite spCondition;
	public UISprite spPrivate;
     
    void Awake()
    {
        // Both ticks start hidden and OK starts disabled, so consent has to be given again each
        // time the popup opens.
        if (ButtonOK != null)
            ButtonOK.isEnabled = false;
		
		if (spCondition != null)
			spCondition.enabled = false;
		if (spPrivate != null)
			spPrivate.enabled = false;
    }

    void OnConditionOKButton()
    {
		PlayerPrefs.SetString("CONDITION_APPLY", "APPLY");
		
        if (m_obReciveTarget != null)
            m_obReciveTarget.SendMessage("OnClickConditionOKButton", SendMessageOptions.DontRequireReceiver);
        
        Destroy(this.gameObject);
    }
	
	void OnConditionCheckButton()
	{
		if (spCondition != null)
			spCondition.enabled = !spCondition.enabled;
		
		CheckEnableOKButton();
	}
	
	void OnConditionWWWButton()
	{
		Application.OpenURL("http://help.example/Rules/Service");
	}
	
	void OnPrivateCheckButton()
	{
		if (spPrivate != null)
			spPrivate.enabled = !spPrivate.enabled;
		
		CheckEnableOKButton();
	}
	
	void CheckEnableOKButton()
	{
		// The sprites' visibility is the checkbox state itself; no separate flag is kept.
		if (spPrivate.enabled && spCondition.enabled)
			ButtonOK.isEnabled = true;
		else
			ButtonOK.isEnabled = false;
	}
	
	void OnPrivateWWWButton()
	{
		Application.OpenURL("http://help.example/Rules/Privacy");
	}
}
