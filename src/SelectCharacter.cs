using UnityEngine;

/// <summary>
/// Makes the robot now shown in the garage the robot that enters the game, as PurchaseCharacter does
/// after a purchase: kept in classPlayer and saved on the device.
/// </summary>
public class SelectCharacter : MonoBehaviour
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
	
	public void UpdateSelectRelay()
	{
		csInGamePlayerData.classPlayer.currentChar = csInGamePlayerData.classPlayer.selectingChar;
		
		// UpdatePartCode sets currentChar again from mainchacode, so both must name the same robot.
		csInGamePlayerData.classPlayer.mainchacode = csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.selectingChar];
		
		garageManager.CharacterCon();
		
		csMenuSoundSE.PartsOn();
		
		csInGamePlayerData.UpdatePartCode();
		
		GnUnitySingleton<CsUserDataManager>.instance.Save();
	}
}
