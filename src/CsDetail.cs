/*
 * Fills a part detail popup from the PartsBookManager on the PartsPopup object. Start caches the
 * UILabel components and sets fixed button captions, then calls PartsDetail. PartsDetail finds the
 * entry whose partcode equals partsBookManager.partCode and writes its name, level, stats, special
 * abilities, price and button states. The matched index goes into m_iSelectIndex, which the
 * purchase, upgrade and equip handlers read later, so they act on whatever PartsDetail last
 * matched (index 0 if it never matched). ButtonUseClick writes the part code into the player's
 * slot, refreshes the list and the preview, and saves user data.
 */
using System;
using UnityEngine;


public class CsDetail : MonoBehaviour {
	
	private PartsBookManager partsBookManager;
	
	/// <summary>
	/// Index into partsBookManager.PB of the part on screen. PartsDetail sets it, and each button
	/// handler indexes PB with it to act on that same entry.
	/// </summary>
	private int m_iSelectIndex;
	public int SelectIndex
	{
		get
		{
			return m_iSelectIndex;	
		}
		
		set
		{
			m_iSelectIndex = value;
		}
	}
	
	/// <summary>
	/// Each public GameObject below is expected to carry a UILabel; Start caches it into the
	/// matching private field, and PartsDetail writes only through the cached labels.
	/// </summary>
	public GameObject name;
	private UILabel nameLabel;
	
	public GameObject LV;
	private UILabel LVLabel;
	
	public GameObject LVLimit;
	private UILabel LVLimitLabel;
	
	public GameObject status1;
	private UILabel status1Label;
	
	public GameObject status2;
	private UILabel status2Label;
	
	public GameObject status3;
	private UILabel status3Label;
	
	public GameObject status4;
	private UILabel status4Label;
	
	public GameObject specialstatus1;
	private UILabel specialstatus1Label;
	
	public GameObject specialstatus2;
	private UILabel specialstatus2Label;

	/// <summary>
	/// Icon created by DrawIcon. DrawIcon destroys it before making a new one, so only the latest
	/// instance is kept here.
	/// </summary>
	private GameObject partIcon;

	/// <summary>
	/// Each button has an enabled and a disabled object. PartsDetail decides the enabled ones, then
	/// sets each disabled twin to the opposite state.
	/// </summary>
	public GameObject _upgrade_btn_enable;
	public GameObject _buy_btn_enable;
	public GameObject _equip_btn_enable;
	
	public GameObject _upgrade_btn_disable;
	public GameObject _buy_btn_disable;
	public GameObject _equip_btn_disable;

	public UILabel upgrade_la;
	public UILabel buy_la;
	public UILabel equip_la;
	public UILabel ok_la;
	
	public UILabel upgrade_la2;
	public UILabel buy_la2;
	public UILabel equip_la2;

	/// <summary>
	/// Price widgets appear only on the buyable branch of PartsDetail: gold_spr when PurchaseType
	/// is "B", garnet_spr for any other type, with the matching price in m_labetcost.
	/// </summary>
	public UILabel m_labetcost;
	public UILabel m_labelSaleInfo;
	public UISprite gold_spr;
	public UISprite garnet_spr;

	/// <summary>
	/// DrawIcon reparents the icon under this transform.
	/// </summary>
	public GameObject _parent;

	// Use this for initialization
	void Start () {
		
		// Must be found before PartsDetail runs, because PartsDetail dereferences partsBookManager
		// on every line; that is why Start calls PartsDetail last.
		partsBookManager = GameObject.Find("PartsPopup").GetComponent<PartsBookManager>();
		
		nameLabel = name.GetComponent<UILabel>();
		LVLabel = LV.GetComponent<UILabel>();
		LVLimitLabel = LVLimit.GetComponent<UILabel>();
		status1Label = status1.GetComponent<UILabel>();
		status2Label = status2.GetComponent<UILabel>();
		status3Label = status3.GetComponent<UILabel>();
		status4Label = status4.GetComponent<UILabel>();
		specialstatus1Label = specialstatus1.GetComponent<UILabel>();
		specialstatus2Label = specialstatus2.GetComponent<UILabel>();
		
		upgrade_la.text = "强化";
		buy_la.text = "购买";
		equip_la.text = "装备";
		ok_la.text = "确认";
		m_labelSaleInfo.text = "机甲库专卖，无法在游戏中获得";
		m_labelSaleInfo.gameObject.SetActive(false);
		
		upgrade_la2.text = "强化";
		buy_la2.text = "购买";
		equip_la2.text = "装备";
		
		// Runs after the labels above are cached, since PartsDetail writes to them directly.
		PartsDetail();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Shows one object of a pair and hides the other; state true shows _enable.
	/// </summary>
	void ActiveState ( GameObject _enable, GameObject _disable , bool state)
	{
		_enable.SetActive(state);
		_disable.SetActive(!state);
	}
	
	
	/// <summary>
	/// Clears the four stat labels, hides the enabled buttons and the price widgets, then scans PB
	/// for the first entry whose partcode equals partsBookManager.partCode and fills the popup from
	/// it. With no match, only that reset happens and m_iSelectIndex keeps its old value.
	/// </summary>
	public void PartsDetail () {
		
		status1Label.text = string.Empty;
		status2Label.text = string.Empty;
		status3Label.text = string.Empty;
		status4Label.text = string.Empty;
		
		 _upgrade_btn_enable.SetActive(false);
		 _buy_btn_enable.SetActive(false);
		 _equip_btn_enable.SetActive(false);

		m_labetcost.enabled = false;
		m_labelSaleInfo.enabled = false;
		gold_spr.enabled = false;
		garnet_spr.enabled = false;
		
		for(int i = 0 ; i < partsBookManager.PB.Count; ++i )
		{
			Debug.Log ("partsBookManager.PB : " + partsBookManager.PB[i].partupgradegold );
			
			if ( partsBookManager.partCode == partsBookManager.PB[i].partcode )
			{
				// Stored for the button handlers, so they act on the entry shown here.
				m_iSelectIndex = i;
			
				nameLabel.text = partsBookManager.PB[i].partname;
				LVLabel.text = "(Lv."+ partsBookManager.PB[i].partlevel +")";
				LVLimitLabel.text = "级别限制 : " + partsBookManager.PB[i].levellimit + "等级";
				
				
				CsInGamePlayerData csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
				
				// Looks up partsBookManager.charCode in classPlayer.chacode. If it is absent,
				// chacodeIndex stays 0 and the first character's level is used.
				int chacodeIndex = 0;
				for ( int j = 0 ; j < csInGamePlayerData.classPlayer.chacode.Length; ++j )
				{
					if ( csInGamePlayerData.classPlayer.chacode[j].Equals( partsBookManager.charCode) == true )
					{
						chacodeIndex = j;
						break;
					}
				}
				
				// True when the character's level is below the part's limit. For example, level 8
				// with levellimit 10 gives true, so the limit label takes the first colour below
				// and the buy button stays hidden.
				bool IsOverLv = ( csInGamePlayerData.classPlayer.level[chacodeIndex] < partsBookManager.PB[i].levellimit ) ? true : false;
				
				//캐릭터 구입 여부 확인

				PurchaseChaInfo pci = csInGamePlayerData.playerInfo.listPurchaseChaCode.Find( 	
					delegate(PurchaseChaInfo rhs) {
						return rhs.ChaCode.Equals( partsBookManager.charCode ); 
					});
				
				// A character counts as bought if listPurchaseChaCode holds its ChaCode, or if the
				// part type is "Z" or "Y", so those two types skip the character check. A part
				// counts as owned only when bHave and this flag are both true.
				bool IsChaPurchase = ( pci != null || partsBookManager.partType.Equals("Z") || partsBookManager.partType.Equals("Y") ) ? true : false;
				//구입한 아이템인지
				
				bool IsPartPurchase = ( partsBookManager.PB[i].bHave && IsChaPurchase ) ? true : false;

				
				if ( IsOverLv == true )
					LVLimitLabel.color = new Color(255, 0, 0);
				else
					LVLimitLabel.color = new Color(255, 255, 255);

				// Three cases. First, not on sale (IsSale 0) and not owned: only the sale notice.
				// Second, not owned: a price, plus the buy button if the level and the character
				// check pass. Third, owned: upgrade, plus equip when IsSelect is 0. For example,
				// bHave true on an unbought character lands in the second case with the buy button
				// hidden.
				if ( (partsBookManager.PB[i].IsSale == 0) && (IsPartPurchase == false) )
				{
					m_labelSaleInfo.enabled = true;
				}
				else if ( IsPartPurchase == false )
				{
					if ( (IsOverLv == false) && ( IsChaPurchase == true ) )
						_buy_btn_enable.SetActive(true);
					
					if ( partsBookManager.PB[i].PurchaseType.Equals("B"))
					{
						gold_spr.enabled = true;
						m_labetcost.enabled = true;
						m_labetcost.text = partsBookManager.PB[i].GoldPrice.ToString();
					}
					else
					{
						garnet_spr.enabled = true;
						m_labetcost.enabled = true;
						m_labetcost.text = partsBookManager.PB[i].MoneyPointPrice.ToString();
					}
					
				}
				else
				{
					_upgrade_btn_enable.SetActive(true);
					
					if( partsBookManager.PB[i].IsSelect == 0 )
						_equip_btn_enable.SetActive(true);
				}
				// Runs after every case, so each disabled twin mirrors its button. For example, an
				// owned part with IsSelect not 0 shows upgrade enabled and equip disabled.
				_buy_btn_disable.SetActive( !_buy_btn_enable.activeSelf );
				_upgrade_btn_disable.SetActive( !_upgrade_btn_enable.activeSelf );
				_equip_btn_disable.SetActive( !_equip_btn_enable.activeSelf );

				
				// Fills up to four stat labels by part type. "N0" gives group separators and no
				// decimals, so 1234.6 shows as 1,235 under an English culture. A type without a
				// case leaves the labels empty.
				switch(partsBookManager.partType)
				{
					case "A" : // 무기
						status1Label.text 	= "攻击力 : " + partsBookManager.PB[i].partattack.ToString("N0");
						status2Label.text 	= "敏捷 : " + partsBookManager.PB[i].partdex.ToString("N0");
					break;
					
					case "B" : // 총
						status1Label.text 	= "攻击力 : " + partsBookManager.PB[i].partattack.ToString("N0");
						status2Label.text 	= "剩余子弹数量 : " + partsBookManager.PB[i].usecountlimit.ToString("N0");
					break;
					
					case "C" : // 머리
						status1Label.text 	= "致命打击 : " + partsBookManager.PB[i].partcritical.ToString("N0");
					break;
					
					case "D" : // 몸
						status1Label.text 	= "体力 : " + partsBookManager.PB[i].parthp.ToString("N0");
					break;
					
					case "E" : // 팔
						status1Label.text 	= "攻击力 : " + partsBookManager.PB[i].partattack.ToString("N0");
					break;
					
					case "F" : // 다리
						status1Label.text 	= "敏捷 : " + partsBookManager.PB[i].partdex.ToString("N0");
					break;
					
					case "Y" : // 카드
						
						// Card stats depend on the exact partcode; a code not listed leaves every
						// stat label empty.
						switch(partsBookManager.PB[i].partcode)
						{
						case "ZYA00" : // 카드 1
							status1Label.text 	= "攻击力 : " + partsBookManager.PB[i].partattack.ToString("N0");
						break;
						
						case "ZYB00" : // 카드 2
							status1Label.text 	= "体力 : " + partsBookManager.PB[i].parthp.ToString("N0");
						break;
						
						case "ZYC00" : // 카드 3
							status1Label.text 	= "敏捷 : " + partsBookManager.PB[i].partdex.ToString("N0");
							status2Label.text 	= "致命打击 : " + partsBookManager.PB[i].partcritical.ToString("N0");
						break;
						
						case "ZYD00" : // 카드 4
							status1Label.text 	= "攻击力 : " + partsBookManager.PB[i].partattack.ToString("N0");
							status2Label.text 	= "体力 : " + partsBookManager.PB[i].parthp.ToString("N0");
							status3Label.text 	= "敏捷 : " + partsBookManager.PB[i].partdex.ToString("N0");
							status4Label.text 	= "致命打击 : " + partsBookManager.PB[i].partcritical.ToString("N0");
					
						break;
						
						case "ZYE00" : // 카드 5
							status1Label.text 	= "攻击力 : " + partsBookManager.PB[i].partattack.ToString("N0");
						break;
						
						case "ZYF00" : // 카드 6
							status1Label.text 	= "体力 : " + partsBookManager.PB[i].parthp.ToString("N0");
						break;
						
						case "ZYG00" : // 카드 7
							status1Label.text 	= "敏捷 : " + partsBookManager.PB[i].partdex.ToString("N0");
							status2Label.text 	= "致命打击 : " + partsBookManager.PB[i].partcritical.ToString("N0");
						break;
						
						case "ZYH00" : // 카드 8
							status1Label.text 	= "攻击力 : " + partsBookManager.PB[i].partattack.ToString("N0");
						break;
						
						case "ZYI00" : // 카드 9
							status1Label.text 	= "体力 : " + partsBookManager.PB[i].parthp.ToString("N0");
						break;
						
						case "ZYJ00" : // 카드 10
							status1Label.text 	= "敏捷 : " + partsBookManager.PB[i].partdex.ToString("N0");
							status2Label.text 	= "致命打击 : " + partsBookManager.PB[i].partcritical.ToString("N0");
						break;
						
						}
						
					break;
					
					case "Z" : // 로봇
					
					// Bonus gold and score go into labels 2 and 3 first; the inner switch may
					// overwrite them. ZZE00 moves the bonuses to labels 1 and 2 and clears label
					// 3, and ZZF00 uses all four.
					status2Label.text = "奖励金币 : " + partsBookManager.PB[i].partbonusgold.ToString("N0") + "%";
					status3Label.text = "奖励分数 : "  + partsBookManager.PB[i].partbonusscore.ToString("N0") + "%";
					switch(partsBookManager.PB[i].partcode)
						{
						case "ZZA00" : // 펫 1
							status1Label.text 	= "体力 : " + partsBookManager.PB[i].parthp.ToString("N0");
						break;
						
						case "ZZB00" : // 펫 2
							status1Label.text 	= "攻击力 : " + partsBookManager.PB[i].partattack.ToString("N0");
						break;
						
						case "ZZC00" : // 펫 3
							// Only this case adds leveldex to the base value; for example, partdex
							// 10 plus leveldex 5 shows 15.
							status1Label.text 	= "敏捷 : "  + ( partsBookManager.PB[i].partdex + partsBookManager.PB[i].leveldex ).ToString("N0");
						break;
						
						case "ZZD00" : // 펫 4
							status1Label.text 	= "致命打击 : "   + partsBookManager.PB[i].partcritical.ToString("N0");
						break;
						
						case "ZZE00" : // 펫 5
							status1Label.text 	= "奖励金币 : " + partsBookManager.PB[i].partbonusgold.ToString("N0") + "%";
							status2Label.text = "奖励分数 : "  + partsBookManager.PB[i].partbonusscore.ToString("N0") + "%";
							status3Label.text = string.Empty;
						break;
						
						case "ZZF00" : // 펫 6
							status1Label.text 	= "攻击力 : " + partsBookManager.PB[i].partattack.ToString("N0");
							status2Label.text 	= "体力 : " + partsBookManager.PB[i].parthp.ToString("N0");
							status3Label.text 	= "奖励金币 : " + partsBookManager.PB[i].partbonusgold.ToString("N0") + "%";
							status4Label.text 	= "奖励分数 : "  + partsBookManager.PB[i].partbonusscore.ToString("N0") + "%";
						break;
						}
					break;
				
				}
				
				// 밑줄 간격 조정 
				if ( status1Label.text == string.Empty ) // 하나도 없으면
				{
					// Moves both special ability labels down 0.1 world units per filled stat
					// label, counting from the top. For example, two filled labels put
					// specialstatus1 at y -0.2 and specialstatus2 at -0.3. The checks only look at
					// consecutive labels from the first, so label 1 empty with labels 2 and 3
					// filled matches this first case.
					specialstatus1.transform.position = new Vector3( 0f, 0, -2.5f );
					specialstatus2.transform.position = new Vector3( 0f, -0.1f, -2.5f );
				}
				else if ( status1Label.text != string.Empty
				 		&& status2Label.text == string.Empty ) // 1개가 있으면
				{
					specialstatus1.transform.position = new Vector3( 0f, -0.1f, -2.5f );
					specialstatus2.transform.position = new Vector3( 0f, -0.2f, -2.5f );
				}
				else if ( status1Label.text != string.Empty
				 		&& status2Label.text != string.Empty 
						&& status3Label.text == string.Empty ) // 2개가 있으면
				{
					specialstatus1.transform.position = new Vector3( 0f, -0.2f, -2.5f );
					specialstatus2.transform.position = new Vector3( 0f, -0.3f, -2.5f );
				}
				else if ( status1Label.text != string.Empty
				 		&& status2Label.text != string.Empty 
						&& status3Label.text != string.Empty 
						&& status4Label.text == string.Empty ) // 3개가 있으면
				{
					specialstatus1.transform.position = new Vector3( 0f, -0.3f, -2.5f );
					specialstatus2.transform.position = new Vector3( 0f, -0.4f, -2.5f );
				}
				else if ( status1Label.text != string.Empty
				 		&& status2Label.text != string.Empty 
						&& status3Label.text != string.Empty 
						&& status4Label.text != string.Empty ) // 4개가 있으면
				{
					specialstatus1.transform.position = new Vector3( 0f, -0.4f, -2.5f );
					specialstatus2.transform.position = new Vector3( 0f, -0.5f, -2.5f );
				}
				
				
				// Runs for the matched entry only, replacing any icon left from an earlier call.
				DrawIcon( partsBookManager.PB[i].partcode);
				
				// 스패셜 스테이터스1
				switch ( partsBookManager.PB[i].speceialAbility1 )
				{
					// Ability codes without a case, such as 6, leave the label's previous text,
					// because PartsDetail does not clear the special labels beforehand.
					case 0 :  // 특수능력 없음
						specialstatus1Label.text = string.Empty ;
					break;
					
					case 1 : // 파괴 트랩
						specialstatus1Label.text = "破坏陷阱" ;
					break;
					
					case 2 : // 체력회복 30%
						specialstatus1Label.text = "体力恢复 30%" ;
					break;
					
					case 3 : // 크리티컬 5% 증가
						specialstatus1Label.text = "致命打击上升 5%" ;
					break;
					
					case 4 : // 공격력 10% 증가
						specialstatus1Label.text = "攻击力上升 10%" ;
					break;
					
					case 5 : // 보스전 공격력 20% 증가
						specialstatus1Label.text = "boss 战 攻击力上升 20%" ;
					break;
					
					case 11 : // 펫 자석
						specialstatus1Label.text = "宠物 专用磁石" ;
						break;
					
					case 21 : // 총알 5개 더 추가
						specialstatus1Label.text = "增加5发子弹" ;
						break;
					
					case 22 : // 초음속 추진
						specialstatus1Label.text = "超音速启动" ;
						break;
					
					case 23 : // 로봇 추락 방지
						specialstatus1Label.text = "防止机器人坠落" ;
						break;
					
					case 24 : // 로봇 부활
						specialstatus1Label.text = "机器人复活" ;
						break;
				}
				
				// 스패셜 스테이터스2
				switch ( partsBookManager.PB[i].speceialAbility2 )
				{
					// Same code-to-text mapping as the first ability, applied to the second label.
					case 0 :  // 특수능력 없음
						specialstatus2Label.text = string.Empty ;
					break;
					
					case 1 : // 파괴 트랩
						specialstatus2Label.text = "破坏陷阱" ;
					break;
					
					case 2 : // 체력회복 30%
						specialstatus2Label.text = "体力恢复 30%" ;
					break;
					
					case 3 : // 크리티컬 5% 증가
						specialstatus2Label.text = "致命打击上升 5%" ;
					break;
					
					case 4 : // 공격력 10% 증가 
						specialstatus2Label.text = "攻击力上升 10%" ;
					break;
					
					case 5 : // 보스전 공격력 20% 증가
						specialstatus2Label.text = "boss 战 攻击力上升 20%" ;
					break;
					
					case 11 : // 펫 자석
						specialstatus2Label.text = "宠物 专用磁石" ;
						break;
					
					case 21 : // 총알 5개 더 추가
						specialstatus2Label.text = "增加5发子弹" ;
						break;
					
					case 22 : // 초음속 추진
						specialstatus2Label.text = "超音速启动" ;
						break;
					
					case 23 : // 로봇 추락 방지
						specialstatus2Label.text = "防止机器人坠落" ;
						break;
					
					case 24 : // 로봇 부활
						specialstatus2Label.text = "机器人复活" ;
						break;
					}
				
				// Stops at the first match, so later entries with the same partcode are ignored.
				break;
			}
		}
	}

	/// <summary>
	/// Instantiates the Resources prefab Prefabs/PartIcon/&lt;code&gt; in place of the current
	/// icon. Codes starting with "ZY" sit at y 0.15, others at 0.2. The icon is moved to the Popup
	/// layer, scaled to 0.005, parented under _parent, stripped of a root UIPanel if it has one,
	/// and set to local z 0. code needs at least two characters, or Substring throws.
	/// </summary>
	private void DrawIcon ( string code )
	{
		// Removes the previous icon so repeated calls do not stack instances.
		Destroy(partIcon);

		if(code.Substring(0,2) == "ZY")
		{
			partIcon = Instantiate(Resources.Load("Prefabs/PartIcon/" + code),
											new Vector3(-0.6f, 0.15f ,0f), Quaternion.identity) as GameObject;
		}
		else
		{
			partIcon = Instantiate(Resources.Load("Prefabs/PartIcon/" + code),
											new Vector3(-0.6f, 0.2f ,0f), Quaternion.identity) as GameObject;
		}

		// Applied to every child too, since setting a GameObject's layer does not change its
		// children.
		SetLayerRecursively( partIcon, LayerMask.NameToLayer("Popup") );
		
		partIcon.transform.localScale = new Vector3( 0.005f, 0.005f ,0.005f );
		// Assigning transform.parent keeps the world position and scale, so the position becomes
		// relative to _parent; only its z is reset afterwards.
		partIcon.transform.parent = _parent.transform;
		
		UIPanel uipanel = partIcon.GetComponent<UIPanel>();
		if ( uipanel != null )
		{
			Destroy (uipanel);	
		}
		
		Vector3 localPos =  partIcon.transform.localPosition;
		localPos.z = 0;
		partIcon.transform.localPosition = localPos;
	}

	/// <summary>
	/// Depth-first: sets obj's layer, then recurses into each child transform. A null object ends
	/// that branch.
	/// </summary>
	public void SetLayerRecursively( GameObject obj, int newLayer)
	{
		if (null == obj)
			return;

		obj.layer = newLayer;

		foreach (Transform child in obj.transform)
		{
			if (null == child)
				continue;

			SetLayerRecursively( child.gameObject, newLayer);
		}
	}
		
	/// <summary>
	/// Opens a confirm popup for the entry at m_iSelectIndex showing its price: MoneyPointPrice for
	/// PurchaseType "A", GoldPrice for "B". Any other type opens nothing. "CsDetailPartsBuy" is the
	/// identifier string passed to Popup.
	/// </summary>
	void ButtonPurchaseClick()
	{
		CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
		
		
		Debug.Log ("PurchaseClick");
		Debug.Log (partsBookManager.PB[m_iSelectIndex].PurchaseType);
		
		if ( partsBookManager.PB[m_iSelectIndex].PurchaseType == "A" )
		{
			csTextPopup.Popup( nameLabel.text + string.Format("进行购买。\n确定购买吗？\n\n(购买价格：{0}石榴石)" , partsBookManager.PB[m_iSelectIndex].MoneyPointPrice.ToString() ) , "CsDetailPartsBuy" , true );
		}
		else if ( partsBookManager.PB[m_iSelectIndex].PurchaseType == "B" )
		{
			csTextPopup.Popup( nameLabel.text + string.Format("进行购买。\n确定购买吗？\n\n(购买价格：{0}金币)" , partsBookManager.PB[m_iSelectIndex].GoldPrice.ToString() ) , "CsDetailPartsBuy" , true );	
		}


	}
	
	void ButtonUpgradeClick()
	{

		CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
		
		// At or above maxlevel, only an info popup appears. Otherwise the confirm popup shows the
		// step and cost; for example, partlevel 3 shows Lv.3 -> Lv.4 with partupgradegold as the
		// price.
		if ( partsBookManager.PB[m_iSelectIndex].partlevel >=  partsBookManager.PB[m_iSelectIndex].maxlevel )
		{
			csTextPopup.Popup(  "是最高级别装备。" , "CsPopupCloseButton" , false );
		}
		else
		{
			Debug.Log ("partsBookManager.PB[m_iSelectIndex].partupgradegold : " + partsBookManager.PB[m_iSelectIndex].partupgradegold );
			csTextPopup.Popup( partsBookManager.PB[m_iSelectIndex].partname  + " 要进行强化吗？\n\n强化级别 : Lv." + partsBookManager.PB[m_iSelectIndex].partlevel.ToString() +
						" -> Lv." + ( partsBookManager.PB[m_iSelectIndex].partlevel + 1 ).ToString() + 
						"\n强化费用 : " + partsBookManager.PB[m_iSelectIndex].partupgradegold.ToString() + "金币" , "CsDetailUpgradeButton", true);
		}
		
	}
	
	/// <summary>
	/// Equips the entry at m_iSelectIndex for partsBookManager.charCode. It then refreshes the
	/// list, rebuilds the preview where it applies, saves, plays a sound and shows a popup.
	/// </summary>
	void ButtonUseClick () 
	{
		//////////////////장착 변경완료////////////////
	
		CsInGamePlayerData csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		
		// Same lookup as in PartsDetail; an unknown charCode falls back to index 0.
		int chacodeIndex = 0;
		for ( int j = 0 ; j < csInGamePlayerData.classPlayer.chacode.Length; ++j )
		{
			if ( csInGamePlayerData.classPlayer.chacode[j].Equals( partsBookManager.charCode) == true )
			{
				chacodeIndex = j;
				break;
			}
		}
		
		//1) 캐릭터별 파츠지정 : 1프로파일안에서 지정
		
		string partcode = partsBookManager.PB[m_iSelectIndex].partcode;
		
		// Types A to F write into per-character arrays at chacodeIndex, while Y and Z write single
		// card and pet slots. Any other type changes no slot, but the steps after still run.
		switch( partsBookManager.partType )
		{
		case "A" : csInGamePlayerData.classPlayer.weapon[chacodeIndex] = partcode; break;
		case "B" : csInGamePlayerData.classPlayer.gun[chacodeIndex] = partcode; break;
		case "C" : csInGamePlayerData.classPlayer.head[chacodeIndex] = partcode; break;
		case "D" : csInGamePlayerData.classPlayer.body[chacodeIndex] = partcode; break;
		case "E" : csInGamePlayerData.classPlayer.arms[chacodeIndex] = partcode; break;
		case "F" : csInGamePlayerData.classPlayer.legs[chacodeIndex] = partcode; break;
		case "Y" : csInGamePlayerData.classPlayer.card = partcode; break;
		case "Z" : csInGamePlayerData.classPlayer.pet = partcode; break;
		}

		if ( partsBookManager != null )
		{
			// Rebuilds the list after the slot write so it reflects the new selection.
			partsBookManager.UpdatePartList();
		}

		//2) 장바꿨을때 바로 반영되게 : 캐릭터가 선택되어 있거나, 카드나 로봇일경우 , 구입 , 파츠 변경, 
		CsShowPart csShowPart = null;

		GameObject _parts = GameObject.Find("PartSettingManager");
		if ( _parts )
		    csShowPart = _parts.GetComponent<CsShowPart>();

		if (csShowPart != null)
		{
			// The preview is rebuilt only when the character being shown (iShowChaIndex) is the
			// edited one, or for types Z and Y.
			if ( csInGamePlayerData.classPlayer.chacode[ csInGamePlayerData.iShowChaIndex].Equals( partsBookManager.charCode) == true
			|| partsBookManager.partType.Equals("Z") || partsBookManager.partType.Equals("Y") )
			{

					csShowPart.SetPartList(partsBookManager.charCode,partsBookManager.partType);
					
					PartSettingManager partSP = _parts.GetComponent<PartSettingManager>();
					
					if ( csShowPart.partObject != null )
					{
						// Removes the part object currently shown before PartShow builds a new
						// one.
						csShowPart.PartDelete();
					}
					
		            partSP.type = partsBookManager.partType;

		            // SHOW!
		            csShowPart.oneTimeCheck = true;
		            // oneTimeCheck is set just before this call so PartShow sees it.
		            csShowPart.PartShow(true);

		            if ( partSP != null)
		            {
		                partSP.ButtonLoad();
		            }
		            else
		            {
		                Debug.LogError("partSettingManager is null");
		            }
		            
			}
			
		}
		
		// Runs after the slot write above so it sees the new code; the save follows it.
		csInGamePlayerData.UpdatePartCode();
		
		GnUnitySingleton<CsUserDataManager>.instance.Save();
			
		//3) 팝업 : ~를 장착했다		
		CsMenuSoundSE csMenuSoundSE = GameObject.Find("CCS/SoundManagerSE").GetComponent<CsMenuSoundSE>();
		csMenuSoundSE.PartsOn();
		
		CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
		// "CsCallPartButton" is the identifier string passed to Popup.
		csTextPopup.Popup( partsBookManager.PB[m_iSelectIndex].partname + "가 장착되었습니다.", "CsCallPartButton", false );
	}
}
