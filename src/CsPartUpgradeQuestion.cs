using UnityEngine;

//파츠를 업그레이드 하기전에 물어보기위한 컴포넌트
public class CsPartUpgradeQuestion : MonoBehaviour
{
	private PartSettingManager	partSettingManager	= null; 	//선택한 파츠를 받아오기 위한 변수

	private CsShowPart 			csShowPart 			= null;											

	private CsInGamePlayerData	csInGamePlayerData	= null;											
	
	//파츠 활성화되었을때
	private void Start()
	{
		partSettingManager = GameObject.Find( "PartSettingManager" ).GetComponent< PartSettingManager >();									

		csShowPart 			= GameObject.Find( "PartSettingManager" ).GetComponent< CsShowPart >();
		
		csInGamePlayerData	= GameObject.Find( "GlobalData" ).GetComponent< CsInGamePlayerData >();		
	}

    //파츠업그레이드 버튼을 클릭했을때
	private void ButtonClick()
	{
		CsTextPopup csTextPopup = GameObject.Find( "Crayg" ).GetComponent< CsTextPopup >();
	
		//업그레이드 설명 및 나오기 버튼을 보여줌
		if( csShowPart.PI[ csShowPart.itemcount ].partlevel >= csShowPart.PI[ csShowPart.itemcount ].maxlevel )
		{
			csTextPopup.Popup( "是最高级别装备。",   "CsPopupCloseButton",  false );
		}
		else if( csShowPart.PI[ csShowPart.itemcount ].partupgradegold > csInGamePlayerData.classPlayer.usergold )
		{
			CsMenuSoundSE compMenuSoundSE = GameObject.Find( "CCS/SoundManagerSE" ).GetComponent< CsMenuSoundSE >();
			
			compMenuSoundSE.Fail();

            // 골드 씬으로 이동하지 않고 골드 구매창이 Open 됨
			csTextPopup.Popup( "金币不足。充值金币吗？",  "CsGoldPurchasePopupOpen", true );
		}
		else
		{
            // 업그레이드 해도 좋습니까? 레벨, 골드 계산해서 보여줌
            int _partLevel      = csShowPart.PI[ csShowPart.itemcount ].partlevel;              // 현제 장비 레벨
            string _strPartName = csShowPart.PI[ csShowPart.itemcount ].partname;               // 장비 이름
            // The preview always shows one level up, for example Lv.3 -> Lv.4, matching
            // partupgradelevel built in SetPartList.
            string _strLevel    = "Lv." + _partLevel.ToString() + " -> Lv." + ( _partLevel + 1 ).ToString(); // 업그레이드 되는 장비 레벨
            int _iPrice         = csShowPart.PI[ csShowPart.itemcount ].partupgradegold;        // 업그레이드 비용


            string _strMsg      = _strPartName + " 要进行强化吗？";              // 강화 해도 되냐는 메시지


			// The popup only asks; the upgrade itself is left to the handler named by the second
			// argument.
			csTextPopup.Popup( _strMsg +  "\n\n强化级别 : " + _strLevel + "\n强化费用 : " + _iPrice.ToString() + "金币", "CsPartUpgradeButton", true );
		}
	}
}
