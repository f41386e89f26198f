/*
 * Opens a shop item preview chosen by the name of the button this component sits on. A click shows
 * the ShopManager tooltip area and hides the gashapon area, then maps the object's name to a
 * preview index. Start caches ShopManager and CsInGamePlayerData, but only ShopManager is used on
 * click.
 */
using UnityEngine;

/// <summary>
/// UI에서 아이템 이벤트 프리뷰 버튼 컨트롤
/// </summary>
/// 
public class CsItemPreview : MonoBehaviour 
{	
	//최초 데이터 접근
	//Origination preview data access
	private CsInGamePlayerData csInGamePlayerData;
	private ShopManager shopManager;
	
	// Use this for initialization
	void Start () 
	{
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
		shopManager = GameObject.Find ("ShopManager").GetComponent<ShopManager>();
	}
	
	// Update is called once per frame
	void Update () {

	}

	void ButtonClick()
	{
		//카드 툴팁 띄우기
		//Card tooltips
		shopManager.ToolTipArea(true);
		shopManager.GashaponArea(false);


		//스페셜 카드 화면 띄우기
		//Special card screen
		switch(gameObject.name)
		{
			//S카드
			//S card
			case "S1Button":
				// S1Button to S4Button map to indices 0 to 3; for example, S3Button calls
				// ItemPreview(2).
				shopManager.ItemPreview(0);				
				break;
			case "S2Button":
				shopManager.ItemPreview(1);	
				break;
			case "S3Button":
				shopManager.ItemPreview(2);	
				break;
			case "S4Button":
				shopManager.ItemPreview(3);	
				break;
				
			//일반 카드
			//Normal card
			case "N1Button":
				// N1Button to N4Button continue at 4 to 7. An unlisted name still switches the two
				// areas but opens no preview.
				shopManager.ItemPreview(4);			
				break;
			case "N2Button":
				shopManager.ItemPreview(5);			
				break;
			case "N3Button":
				shopManager.ItemPreview(6);			
				break;
			case "N4Button":
				shopManager.ItemPreview(7);			
				break;
		}
	}
}
