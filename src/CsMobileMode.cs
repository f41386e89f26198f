using UnityEngine;

using System.Security.Cryptography;

public class CsMobileMode : MonoBehaviour
{
	public bool isMobile;
	
	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	// Use this for initialization
	void Start ()
	{
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			isMobile = true;
		}	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
