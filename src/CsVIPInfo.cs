/*
 * Shows the user's VIP grade, purchased garnet count and progress toward the next grade, and pages
 * through benefit pages numbered 2 to 6. Start caches the labels and slider, sets the starting
 * page from the grade, and fills the progress and fixed texts. It opens the benefit view at once
 * if a global flag asks for it. Update recomputes progress every frame from CsGlobalData.
 * CsVIPButton calls DeletePage, and the arrow scripts call LefrButton and RightButton; all three
 * share pagecount.
 */
using UnityEngine;

public class CsVIPInfo : MonoBehaviour {
	Transform globalData;
	UILabel viplevelLabel; 
	UILabel vippointLabel; 
	UILabel vipnextlevelLabel; 
	UILabel vipnextpointLabel;
	public GameObject finallevel;
	UILabel finallevelLabel;

	UISlider pointFrame;
	/// <summary>
	/// Multiplier on the percentage computed in Init, so a full bar has an x scale of 200.
	/// </summary>
	float minpointFrameWidth;

	string nextpointstring;
	float nextpoint;
	float currentpoint;

	/// <summary>
	/// Number of the benefit page currently shown, kept between 2 and 6 by the arrow methods.
	/// </summary>
	int pagecount;
	public GameObject[] page;
	public UILabel[] la;
	public UILabel[] _viptitle;
	public UILabel[] _bonus;
	public UILabel[] _access;
	public UILabel[] _rank;
	public UILabel[] _content1;
	public UILabel[] _content2;
	public UILabel[] _content3;
	public UILabel[] _notice;

	void Start()
	{
		globalData = GameObject.Find("GlobalData").transform;

		viplevelLabel = gameObject.transform.FindChild("VIPLevel").gameObject.GetComponent<UILabel>();	
		vippointLabel = gameObject.transform.FindChild("VIPPoint").gameObject.GetComponent<UILabel>();	
		vipnextlevelLabel = gameObject.transform.FindChild("VIPNextLevel").gameObject.GetComponent<UILabel>();	
		vipnextpointLabel = gameObject.transform.FindChild("VIPNextPoint").gameObject.GetComponent<UILabel>();
		finallevelLabel = finallevel.GetComponent<UILabel>();

		pointFrame = gameObject.transform.FindChild("Slider").GetComponent<UISlider>();
		gameObject.transform.FindChild("Slider/Foreground").gameObject.SetActive(true);
		minpointFrameWidth = 2f;

		// Grades below 2 start at Page2; higher grades start on the page named after the grade.
		if(globalData.GetComponent<CsGlobalData>().globalData.usergrade < 2)
		{
			pagecount = 2;
		}
		else
		{
			pagecount = globalData.GetComponent<CsGlobalData>().globalData.usergrade;
		}

		Init();
		TextSet();

		// The flag is cleared before VIPGrade runs, so one request opens the benefit view once.
		if(globalData.gameObject.GetComponent<CsGlobalData>().globalData.vipbutton)
		{
			globalData.gameObject.GetComponent<CsGlobalData>().globalData.vipbutton = false;
			gameObject.transform.FindChild("BenefitButton").gameObject.GetComponent<CsVIPButton>().VIPGrade("BenefitButton");
		}
	}

	void TextSet()
	{
		la[0].text = "石榴石";
		la[1].text = "金币"; //gold
		la[2].text = "魔方";
		la[3].text = "确认";
		la[4].text = "您目前是VIP等级。";
		la[5].text = "要成为VIP用户需\n充值100石榴石";
		la[6].text = "查看VIP等级\n优惠待遇";
		la[7].text = "充值菜单\n返回";

		// Replaces any inspector-assigned arrays with five-slot arrays filled from page[0] to
		// page[4]. So page needs at least five entries, and la needs at least eight.
		_viptitle = new UILabel[5];
		_bonus = new UILabel[5];
		_access = new UILabel[5];
		_rank = new UILabel[5];
		_content1 = new UILabel[5];
		_content2 = new UILabel[5];
		_content3 = new UILabel[5];
		_notice = new UILabel[5];
		for(int i = 0; i < 5; i++)
		{
			_viptitle[i] = page[i].transform.FindChild("VIP").GetComponent<UILabel>();
			_bonus[i] = page[i].transform.FindChild("Label1").GetComponent<UILabel>();
			_access[i] = page[i].transform.FindChild("Label2").GetComponent<UILabel>();
			_rank[i] = page[i].transform.FindChild("Label3").GetComponent<UILabel>();
			_content1[i] = page[i].transform.FindChild("Label1Content").GetComponent<UILabel>();
			_content2[i] = page[i].transform.FindChild("Label2Content").GetComponent<UILabel>();
			_content3[i] = page[i].transform.FindChild("Label3Content").GetComponent<UILabel>();
			_notice[i] = page[i].transform.FindChild("Notice").GetComponent<UILabel>();
		}

		// Index i describes grade i + 2, matching pages Page2 to Page6.
		_viptitle[0].text = "VIP 02 特殊优惠";
		_viptitle[1].text = "VIP 03 特殊优惠";
		_viptitle[2].text = "VIP 04 特殊优惠";
		_viptitle[3].text = "VIP 05 特殊优惠";
		_viptitle[4].text = "VIP 06 特殊优惠";

		_bonus[0].text = "VIP特权";
		_access[0].text = "登录礼包";
		_rank[0].text = "VIP专属";
		_content1[0].text = "1. 获得经验值上升 5% \n2. 获得金币上升 5%";
		_content2[0].text = "1. 每日赠送1个魔方 \n2. 每日赠送500金币。";
		_content3[0].text = "1. 达成等级时赠送5个延续胶囊。";
		_notice[0].text = "VIP礼品以邮寄方式赠送。";

		_bonus[1].text = "VIP特权";
		_access[1].text = "登录礼包";
		_rank[1].text = "VIP专属";
		_content1[1].text = "1. 获得经验值上升 10% \n2. 获得金币上升 10%";
		_content2[1].text = "1. 每日赠送2个魔方 \n2. 每日赠送1000金币";
		_content3[1].text = "1. 达成等级时赠送7个延续胶囊 \n2. 达成等级时赠送7个机器人防御膜";
		_notice[1].text = "VIP礼品以邮寄方式赠送。";

		_bonus[2].text = "VIP特权";
		_access[2].text = "登录礼包";
		_rank[2].text = "VIP专属";
		_content1[2].text = "1. 获得经验值上升15% \n2. 获得金币上升15%";
		_content2[2].text = "1. 每日赠送3个魔方 \n2. 每日赠送1500金币";
		_content3[2].text = "1. 达成等级时赠送10个延续胶囊 \n2. 达成等级时赠送10个机器人防御膜 \n3. 达成等级时赠送10个交替胶囊";
		_notice[2].text = "VIP礼品以邮寄方式赠送。";

		_bonus[3].text = "VIP特权";
		_access[3].text = "登录礼包";
		_rank[3].text = "VIP专属";
		_content1[3].text = "1. 获得经验值上升20% \n2. 获得金币上升20%";
		_content2[3].text = "1. 每日赠送4个魔方 \n2. 每日赠送2000金币";
		_content3[3].text = "1. 达成等级时赠送15个延续胶囊 \n2. 达成等级时赠送15个机器人防御膜 \n3. 达成等级时赠送15个交替胶囊";
		_notice[3].text = "VIP礼品以邮寄方式赠送。";

		_bonus[4].text = "VIP特权";
		_access[4].text = "登录礼包";
		_rank[4].text = "VIP专属";
		_content1[4].text = "1. 获得经验值上升30% \n2. 获得金币上升30%";
		_content2[4].text = "1. 每日赠送5个魔方 \n2. 每日赠送3000金币";
		_content3[4].text = "1. 达成等级时赠送20个延续胶囊 \n2. 达成等级时赠送20个机器人防御膜 \n3. 达成等级时赠送20个交替胶囊";
		_notice[4].text = "VIP礼品以邮寄方式赠送。";
	}

	/// <summary>
	/// Init runs every frame so the labels and bar follow changes to grade and purchases.
	/// </summary>
	void Update()
	{
		Init();
	}

	void Init()
	{
		// Progress is the purchased garnet count; nextpoint is the amount still missing to reach
		// the grade's threshold.
		currentpoint = globalData.GetComponent<CsGlobalData>().globalData.buygarnetcount;

		// Grade 0 (no VIP grade yet) counts toward the same first threshold as grade 1. Grades
		// outside 0 to 6 keep the previous nextpoint and nextpointstring values.
		switch(globalData.GetComponent<CsGlobalData>().globalData.usergrade)
		{
			case 0:
			case 1:
				nextpointstring = "100";
				nextpoint = 100 - currentpoint;
				break;
			case 2:
				nextpointstring = "250";
				nextpoint = 250 - currentpoint;
				break;
			case 3:
				nextpointstring = "750";
				nextpoint = 750 - currentpoint;
				break;
			case 4:
				nextpointstring = "1800";
				nextpoint = 1800 - currentpoint;
				break;
			case 5:
				nextpointstring = "3950";
				nextpoint = 3950 - currentpoint;
				break;
			case 6:
				nextpointstring = "MAX";
				nextpoint = 0;
				break;
		}

		viplevelLabel.text = globalData.GetComponent<CsGlobalData>().globalData.usergrade.ToString("00");
		// Example for grade 2 with 100 garnets: the label reads "100 / 250", next level "03",
		// remaining "150", and bar x = 2 * (100 / (150 + 100) * 100) = 80. Because nextpoint plus
		// currentpoint equals the threshold, the bar shows progress as a share of it.
		if(globalData.GetComponent<CsGlobalData>().globalData.usergrade < 6)
		{
			vippointLabel.text = globalData.GetComponent<CsGlobalData>().globalData.buygarnetcount.ToString() + " / " + nextpointstring;
			vipnextlevelLabel.text = (globalData.GetComponent<CsGlobalData>().globalData.usergrade + 1).ToString("00");
			vipnextpointLabel.text = nextpoint.ToString("00");
			pointFrame.foreground.localScale = new Vector3(
				minpointFrameWidth * (currentpoint/(nextpoint + currentpoint) * 100),
				pointFrame.foreground.localScale.y, 
				pointFrame.foreground.localScale.z
			);
		}
		else
		{
			// At grade 6 or above the point labels are cleared, the final-grade text is shown, and
			// the bar's scale is kept as it is.
			vippointLabel.text = string.Empty;
			vipnextlevelLabel.text = string.Empty;
			vipnextpointLabel.text = string.Empty;
			finallevelLabel.text = "VIP 최고 등급입니다.";
			pointFrame.foreground.localScale = new Vector3(
				pointFrame.foreground.localScale.x, 
				pointFrame.foreground.localScale.y, 
				pointFrame.foreground.localScale.z
			);
		}
	}

	/// <summary>
	/// Resets pagecount to the grade's starting page and hides all five benefit pages; the caller
	/// then shows the right one.
	/// </summary>
	public void DeletePage()
	{
		if(globalData.GetComponent<CsGlobalData>().globalData.usergrade < 2)
		{
			pagecount = 2;
		}
		else
		{
			pagecount = globalData.GetComponent<CsGlobalData>().globalData.usergrade;
		}

		gameObject.transform.FindChild("Page2").gameObject.SetActive(false);
		gameObject.transform.FindChild("Page3").gameObject.SetActive(false);
		gameObject.transform.FindChild("Page4").gameObject.SetActive(false);
		gameObject.transform.FindChild("Page5").gameObject.SetActive(false);
		gameObject.transform.FindChild("Page6").gameObject.SetActive(false);
	}

	/// <summary>
	/// Moves back one page, wrapping from Page2 to Page6. The old page is hidden before the new one
	/// is shown.
	/// </summary>
	public void LefrButton()
	{
		if(pagecount > 2)
		{
			gameObject.transform.FindChild("Page" + pagecount.ToString()).gameObject.SetActive(false);
			pagecount--;
			gameObject.transform.FindChild("Page" + pagecount.ToString()).gameObject.SetActive(true);			
		}
		else if(pagecount <= 2)
		{
			gameObject.transform.FindChild("Page" + pagecount.ToString()).gameObject.SetActive(false);
			pagecount = 6;
			gameObject.transform.FindChild("Page" + pagecount.ToString()).gameObject.SetActive(true);	
		}
	}

	/// <summary>
	/// Moves forward one page, wrapping from Page6 to Page2.
	/// </summary>
	public void RightButton()
	{
		if(pagecount < 6)
		{	
			gameObject.transform.FindChild("Page" + pagecount.ToString()).gameObject.SetActive(false);
			pagecount++;
			gameObject.transform.FindChild("Page" + pagecount.ToString()).gameObject.SetActive(true);	
		}
		else if(pagecount >= 6)
		{
			gameObject.transform.FindChild("Page" + pagecount.ToString()).gameObject.SetActive(false);
			pagecount = 2;
			gameObject.transform.FindChild("Page" + pagecount.ToString()).gameObject.SetActive(true);	
		}
	}
}
