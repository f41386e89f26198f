using UnityEngine;

/// <summary>
/// Makes the robot chosen in the garage the relay robot: kept in classPlayer and saved on the device.
/// </summary>
public class SelectRelay : MonoBehaviour
{
	CsMenuSoundSE			csMenuSoundSE;
	CsInGamePlayerData		csInGamePlayerData;
	GarageManager			garageManager;
	
	// Use this for initialization
	void Start ()
	{
		csMenuSoundSE = GameObject.Find("CCS/SoundManagerSE").GetComponent<CsMenuSoundSE>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		
		garageManager = gameObject.GetComponent<GarageManager>();
	}
	
	public void UpdataeRelay()
	{
		// selectedChar is the robot CsSelectRelayQuestion asked about.
		csInGamePlayerData.classPlayer.relayChar = csInGamePlayerData.classPlayer.selectedChar;
		
		garageManager.CharacterCon();
		
		csMenuSoundSE.PartsOn();
		
		GnUnitySingleton<CsUserDataManager>.instance.Save();
	}
}
