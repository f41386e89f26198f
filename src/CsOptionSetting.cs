/*
 * ClassOption holds option switches as strings plus one bool; CsOptionSetting creates one with the
 * component, and in Start clears every string to empty and sets oneTimeCheckBGM true.
 */
using UnityEngine;

public class ClassOption
{
	public string bgmonoff;
	public string seonoff;
	public string vibrateonoff;
	public string pushonoff;
    public string earthquakeonoff;

    public bool oneTimeCheckBGM;
}

public class CsOptionSetting : MonoBehaviour {

    public ClassOption option = new ClassOption();
	
	// Use this for initialization
	void Start () {
		Init( );
	
	}
	
	void Init()
	{
		option.bgmonoff = string.Empty;
		option.seonoff = string.Empty;
		option.vibrateonoff = string.Empty;
		option.pushonoff = string.Empty;
        option.earthquakeonoff = string.Empty;

        option.oneTimeCheckBGM = true;
	}
}
