/*
 * A category tab button for the part-setting screen. On Start it finds the shared player data and
 * takes its own category name from its GameObject name. On ButtonClick it hides all eight category
 * sprites, then shows the one for its category. It also writes a one-letter type code to
 * partSettingManager, and uses a per-category counter to pick between zeroing clickCount and
 * restoring csShowPart.itemcount from that category's saved "countback" value. Finally it stores
 * the type in the player data and, only when csShowPart is showing a different type, rebuilds and
 * redraws the part list.
 */
using UnityEngine;

public class CsCallPart : MonoBehaviour
{
	CsInGamePlayerData csInGamePlayerData = null;
	public PartSettingManager partSettingManager;
	public CsShowPart csShowPart;
	/// <summary>
	/// Starts at 1 and is never changed in this class, so the Head branch takes its restore path on
	/// every click.
	/// </summary>
	private int headclickCount = 1;
	private int clickCount = 5;
	string partName;
	int armsclickCount = 0;
	int legsclickCount = 0;
	int bodyclickCount = 0;
	int weaponclickCount = 0;
	int gunclickCount = 0;
	/// <summary>
	/// Each category counter starts at 0. The first click on that tab raises it to 1, and every
	/// later click takes the restore path.
	/// </summary>
	int cardclickCount = 0;
	int petclickCount = 0;

	void Start()
	{
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		// Drops the first 10 characters of the object name, so a 16-character name yields its last
		// 6. Names shorter than 10 characters make Substring throw. The result must match one of
		// the literals compared in ButtonClick, or no category is shown.
		partName = transform.gameObject.name.Substring(10, transform.gameObject.name.Length - 10);
	}

	void Update()
	{
	}

	void ButtonClick()
	{
		// Hiding every sprite first leaves exactly one visible once the matching branch re-enables
		// its own.
		partSettingManager.weaponSprite.SetActive(false);
		partSettingManager.gunSprite.SetActive(false);
		partSettingManager.headSprite.SetActive(false);
		partSettingManager.bodySprite.SetActive(false);
		partSettingManager.armsSprite.SetActive(false);
		partSettingManager.legsSprite.SetActive(false);
		partSettingManager.cardSprite.SetActive(false);
		partSettingManager.petSprite.SetActive(false);

		if(partName == "Weapon") {
			partSettingManager.type = "A";
			// First visit sets clickCount to 0. Later visits set it back to 5 and return
			// csShowPart to the item index saved for this category.
			if(weaponclickCount == 0){
				weaponclickCount++; clickCount = 0;
			}else if(weaponclickCount == 1){
				clickCount = 5; csShowPart.itemcount = csShowPart.weaponcountback;
			}
			partSettingManager.weaponSprite.SetActive(true);
		} else if (partName == "Gun") {
			partSettingManager.type = "B";
			if(gunclickCount == 0){
				gunclickCount++; clickCount = 0;
			}else if(gunclickCount == 1){
				clickCount = 5; csShowPart.itemcount = csShowPart.guncountback;
			}
			partSettingManager.gunSprite.SetActive(true);
		} else if (partName == "Head") {
			partSettingManager.type = "C";
			if(headclickCount == 1){
				clickCount = 5; csShowPart.itemcount = csShowPart.headcountback;
			}
			partSettingManager.headSprite.SetActive(true);
		} else if (partName == "Body") {
			partSettingManager.type = "D";
			if(bodyclickCount == 0){
				bodyclickCount++; clickCount = 0; 
			} else if(bodyclickCount == 1){
				clickCount = 5; csShowPart.itemcount = csShowPart.bodycountback;
			}
			partSettingManager.bodySprite.SetActive(true);
		} else if (partName == "Arms") {
			partSettingManager.type = "E";
			if(armsclickCount == 0){
				armsclickCount++; clickCount = 0;
			}else if(armsclickCount == 1){
				clickCount = 5; csShowPart.itemcount = csShowPart.armscountback;
			}
			partSettingManager.armsSprite.SetActive(true);
		} else if (partName == "Legs") {
			partSettingManager.type = "F";
			if(legsclickCount == 0){
				legsclickCount++; clickCount = 0;
			}else if(legsclickCount == 1){
				clickCount = 5; csShowPart.itemcount = csShowPart.legscountback;
			}
			partSettingManager.legsSprite.SetActive(true);
		}
		else if (partName == "Card")
		{
			partSettingManager.type = "Y";
			if (cardclickCount == 0)
			{
				cardclickCount++;
				clickCount = 0;
			} else if (cardclickCount == 1)
			{
				clickCount = 5; 
				csShowPart.itemcount = csShowPart.cardcountback;
			}
			partSettingManager.cardSprite.SetActive(true);
		}
		else if (partName == "Pet")
		{
			partSettingManager.type = "Z";
			if (petclickCount == 0)
			{
				petclickCount++;
				clickCount = 0;
			}
			else if (petclickCount == 1)
			{
				clickCount = 5; csShowPart.itemcount = csShowPart.petcountback;
			}
			partSettingManager.petSprite.SetActive(true);
		}

		// Records the selected category on the shared player data whether or not the list below is
		// rebuilt.
		csInGamePlayerData.classPlayer.selectingParts = partSettingManager.type;
		// Clicking the tab that is already showing skips the rebuild, so the current list and
		// shown part stay as they are.
		if (csShowPart != null && csShowPart.partType != partSettingManager.type)
		{
			// The part list is built for the character code at iShowChaIndex, filtered by the new
			// type letter.
			csShowPart.SetPartList(csInGamePlayerData.classPlayer.chacode[ csInGamePlayerData.iShowChaIndex ], partSettingManager.type);

			if (csShowPart.partObject != null)
				csShowPart.PartDelete();
			
			// Set before PartShow(true) so that call sees it.
			csShowPart.oneTimeCheck = true;
			csShowPart.PartShow(true);

			if (partSettingManager != null)
				partSettingManager.ButtonLoad();
			else
				Debug.LogError("partSettingManager is null");
		}
	}


}
