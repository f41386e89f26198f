using UnityEngine;

//파츠를 선택하기 위한 컴포넌트
public class CsPartSelectButton : MonoBehaviour
{	
	private PartSettingManager  partSettingManager	 = null;

	private CsInGamePlayerData	csInGamePlayerData 	 = null;											

	private CsShowPart 			csShowPart	 		 = null;	//선택한 파츠의 정보들을 받아오기 위한 변수							

	//파츠 씬안에서의 시작할때		
	private void Start()
	{
		partSettingManager  = GameObject.Find( "PartSettingManager" ).GetComponent< PartSettingManager >();

		csShowPart 			= GameObject.Find( "PartSettingManager" ).GetComponent< CsShowPart >();

		csInGamePlayerData	= GameObject.Find( "GlobalData" ).GetComponent< CsInGamePlayerData >();
	}
	
	//파츠 선택 버튼을 클릭했을때
	private void ButtonClick()
	{
		// The character slot index selects which entry of each per-character part array is
		// written; card and pet are single values shared by all characters.
		int _index = this.csInGamePlayerData.iShowChaIndex;

		// Reads the part currently shown in the browser, so itemcount must still point into PI
		// before the list is rebuilt below.
		string _strSelectedItemCode = this.csShowPart.PI[ this.csShowPart.itemcount ].partcode;
	
		// 선택한 파트코드를 csInGamePlayerData 의 classPlayer 에 이름 넣어줌 (그래야 장착됨)
		switch( this.partSettingManager.type )
		{
		case "A" :
			this.csInGamePlayerData.classPlayer.weapon[ _index ] = _strSelectedItemCode;
			break;
		
		case "B" :
			this.csInGamePlayerData.classPlayer.gun[ _index ] = _strSelectedItemCode;
			break;
		
		case "C" :
			this.csInGamePlayerData.classPlayer.head[ _index ] = _strSelectedItemCode;
			break;

		case "D" :
			this.csInGamePlayerData.classPlayer.body[ _index ] = _strSelectedItemCode;
			break;

		case "E" :
			this.csInGamePlayerData.classPlayer.arms[ _index ] = _strSelectedItemCode;
			break;
		
		case "F" :
			this.csInGamePlayerData.classPlayer.legs[ _index ] = _strSelectedItemCode;
			break;
	
		case "Y" :
			this.csInGamePlayerData.classPlayer.card = _strSelectedItemCode;
			break;

		case "Z" :
			this.csInGamePlayerData.classPlayer.pet = _strSelectedItemCode;
			break;
		}
			
		// Runs after the part code is written so the updated choice is what gets applied.
		this.csInGamePlayerData.UpdatePartCode();


		// 선택한 파츠의 Table 정보;
		if( this.csShowPart != null )
		{
			// 현재 선택한 캐릭터 코드에 해당되는 파트 리스트를 가져와서 기존 리스트(this.csShowPart.PI)에 넣어줌
			this.csShowPart.SetPartList( this.csInGamePlayerData.classPlayer.chacode[ _index ], partSettingManager.type );


			// 현재 장착하고 있는 파츠 삭제
			if( this.csShowPart.partObject != null )
				this.csShowPart.PartDelete();
			
			// Setting oneTimeCheck makes PartNum search the rebuilt list for the equipped part
			// instead of keeping the old index, which may not match the new list order.
			this.csShowPart.oneTimeCheck = true;
			this.csShowPart.PartShow( true );		// 파츠 장착함

			if( partSettingManager != null )
			{
				partSettingManager.ButtonLoad();
			}
			else
			{
				Debug.LogError("partSettingManager is null");
			}
		}
		
		// Saves only after the model and buttons are refreshed, so the stored choice matches what
		// is on screen.
		GnUnitySingleton< CsUserDataManager >.instance.Save();


		//파츠 변경에 대한 소리 넣기
		CsMenuSoundSE compMenuSoundSE = GameObject.Find( "CCS/SoundManagerSE" ).GetComponent< CsMenuSoundSE >();
		
		compMenuSoundSE.PartsOn();
				
		//파츠가 장착 됬다는 메시지를 보여줌
		CsTextPopup csTextPopup = GameObject.Find( "Crayg" ).GetComponent< CsTextPopup >();
		
		// Indexes PI again after SetPartList rebuilt it; itemcount now points at the equipped part
		// found by PartNum.
		csTextPopup.Popup( csShowPart.PI[ csShowPart.itemcount].partname + "가 장착되었습니다.", "CsCallPartButton", false );
	}
}
