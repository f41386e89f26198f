using UnityEngine;

//UI가 보여지게 하기 위한 스크립트
public class CsUIVisibleButton : MonoBehaviour
{
	private PartSettingManager		partSettingManager;									//파츠를 선택하기 위한 컴포넌트
		
	//파츠씬이 활성화 되었을때 실행
	private void Start()
	{
		partSettingManager = GameObject.Find( "PartSettingManager" ).GetComponent< PartSettingManager >();											
	}

	private void Update()
	{
	}

    //버튼을 눌렀을때
	private void ButtonClick()
	{
		// Resets the preview angle to 340 before the character is reloaded.
		partSettingManager.anglePos.y	=	340;

		// The part selection UI is shown again after the character reload; CsRotate hides it while
		// the model turns.
		partSettingManager.CharacterLoad( false );
		
		partSettingManager.partseletui.SetActive( true );
	}
}
