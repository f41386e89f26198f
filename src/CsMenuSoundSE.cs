/*
 * Plays one-shot interface sounds and character voices through NGUITools.PlaySound at a shared
 * volume and pitch. Every method except ClickOn plays only while the option's seonoff equals "On".
 * Voice clips come in pairs per code: the matching ZY…_Select method plays the "00" clip, and
 * SelectVoice plays the "01" clip for the same code.
 */
using UnityEngine;

public class CsMenuSoundSE : MonoBehaviour {

	CsInGamePlayerData csInGamePlayerData;
	CsOptionSetting csOptionSetting;

	public AudioClip clickon;
	public AudioClip partson;
	public AudioClip success;
	public AudioClip fail;
	public AudioClip gachastart;
	public AudioClip gachaplay;

	public AudioClip ZYA00;
	public AudioClip ZYA01;
	public AudioClip ZYB00;
	public AudioClip ZYB01;
	public AudioClip ZYC00;
	public AudioClip ZYC01;
	public AudioClip ZYD00;
	public AudioClip ZYD01;
	public AudioClip ZYE00;
	public AudioClip ZYE01;
	public AudioClip ZYF00;
	public AudioClip ZYF01;
	public AudioClip ZYG00;
	public AudioClip ZYG01;
	public AudioClip ZYH00;
	public AudioClip ZYH01;
	public AudioClip ZYI00;
	public AudioClip ZYI01;
	public AudioClip ZYJ00;
	public AudioClip ZYJ01;
	
	/// <summary>
	/// Public, but Start sets it to 1.0, replacing any value set in the Inspector before play.
	/// </summary>
	public float vol;
	/// <summary>
	/// Pitch passed with every sound; Start sets it to 1.0 and nothing here changes it.
	/// </summary>
	float pit;
	// Use this for initialization
	void Start () {
		
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		// Must be found here, since every guarded method reads this option on each call.
		csOptionSetting = GameObject.Find("Option").GetComponent<CsOptionSetting>();
		vol = 1.0f;
		pit = 1.0f;
		
	}

	/// <summary>
	/// No seonoff check, so this click sound plays even with sound effects off.
	/// </summary>
	public void ClickOn() {
		NGUITools.PlaySound(clickon, vol, pit );
	}

	public void PartsOn() {
		if(csOptionSetting.option.seonoff.Equals("On"))
		{
			NGUITools.PlaySound(partson, vol, pit);
		}
	}

	public void Success() {
		if(csOptionSetting.option.seonoff.Equals("On"))
		{
			NGUITools.PlaySound(gachastart, vol, pit );
		}
	}

	public void Fail() {
		if(csOptionSetting.option.seonoff.Equals("On"))
		{
			NGUITools.PlaySound(fail, vol, pit );
		}
	}

	public void GachaStart() {
		if(csOptionSetting.option.seonoff.Equals("On"))
		{
			NGUITools.PlaySound(gachaplay, vol, pit );
		}
	}

	public void GachaPlay() {
		if(csOptionSetting.option.seonoff.Equals("On"))
		{
			NGUITools.PlaySound(success, vol, pit );
		}
	}

	/// <summary>
	/// Takes a "00" code and plays that code's "01" clip: "ZYC00" plays ZYC01, and any other string
	/// plays nothing.
	/// </summary>
	public  void SelectVoice(string name) {
		if(csOptionSetting.option.seonoff.Equals("On"))
		{
			// The cases match exact, case-sensitive strings.
			switch(name)
			{
				case "ZYA00":
					NGUITools.PlaySound(ZYA01, vol, pit);
					break;
				case "ZYB00":
					NGUITools.PlaySound(ZYB01, vol, pit);
					break;
				case "ZYC00":
					NGUITools.PlaySound(ZYC01, vol, pit);
					break;
				case "ZYD00":
					NGUITools.PlaySound(ZYD01, vol, pit);
					break;
				case "ZYE00":
					NGUITools.PlaySound(ZYE01, vol, pit);
					break;
				case "ZYF00":
					NGUITools.PlaySound(ZYF01, vol, pit);
					break;
				case "ZYG00":
					NGUITools.PlaySound(ZYG01, vol, pit);
					break;
				case "ZYH00":
					NGUITools.PlaySound(ZYH01, vol, pit);
					break;
				case "ZYI00":
					NGUITools.PlaySound(ZYI01, vol, pit);
					break;
				case "ZYJ00":
					NGUITools.PlaySound(ZYJ01, vol, pit);
					break;
			}
		}
	}

	/// <summary>
	/// Each ZY…_Select method plays its own "00" clip under the same seonoff check; they differ
	/// only in the clip.
	/// </summary>
	public void ZYA00_Select()
	{
		if(csOptionSetting.option.seonoff.Equals("On"))
		{
			NGUITools.PlaySound(ZYA00, vol, pit);
		}
	}
	public void ZYB00_Select()
	{
		if(csOptionSetting.option.seonoff.Equals("On"))
		{
			NGUITools.PlaySound(ZYB00, vol, pit);
		}
	}
	public void ZYC00_Select()
	{
		if(csOptionSetting.option.seonoff.Equals("On"))
		{
			NGUITools.PlaySound(ZYC00, vol, pit);
		}
	}
	public void ZYD00_Select()
	{
		if(csOptionSetting.option.seonoff.Equals("On"))
		{
			NGUITools.PlaySound(ZYD00, vol, pit);
		}
	}
	public void ZYE00_Select()
	{
		if(csOptionSetting.option.seonoff.Equals("On"))
		{
			NGUITools.PlaySound(ZYE00, vol, pit);
		}
	}
	public void ZYF00_Select()
	{
		if(csOptionSetting.option.seonoff.Equals("On"))
		{
			NGUITools.PlaySound(ZYF00, vol, pit);
		}
	}
	public void ZYG00_Select()
	{
		if(csOptionSetting.option.seonoff.Equals("On"))
		{
			NGUITools.PlaySound(ZYG00, vol, pit);
		}
	}
	public void ZYH00_Select()
	{
		if(csOptionSetting.option.seonoff.Equals("On"))
		{
			NGUITools.PlaySound(ZYH00, vol, pit);
		}
	}
	public void ZYI00_Select()
	{
		if(csOptionSetting.option.seonoff.Equals("On"))
		{
			NGUITools.PlaySound(ZYI00, vol, pit);
		}
	}
	public void ZYJ00_Select()
	{
		if(csOptionSetting.option.seonoff.Equals("On"))
		{
			NGUITools.PlaySound(ZYJ00, vol, pit);
		}
	}
}
