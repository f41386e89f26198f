/*
 * Switches the parts book to this button's character, resets its part type to DefaultPartType, and
 * rebuilds the list.
 */
using UnityEngine;


public class CsPartsBookSelectChaButton : MonoBehaviour {

	public PartsBookManager BookManager;
	public PartBookSelectCharacter SelectCharacter;
	
	public string DefaultPartType;
	
	void ButtonClick () {
		
		BookManager.selectChar = (int)SelectCharacter;
		BookManager.partType = DefaultPartType;
		BookManager.UpdatePartList();
		
	}

}
