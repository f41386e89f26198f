/*
 * Plays draw animations by activating a named GameObject from m_listOB, then shows the matching
 * result popup and sound when the animation ends. Both Play methods store the message, item code,
 * count and success flag in fields that onAniEnd reads later. Both also show the blocking overlay
 * that onAniEnd removes. m_bActiveGacha records which kind of draw ran last.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class CsUIFXManager : MonoBehaviour
{
#region Field
	public 	List<GameObject> 	m_listOB = new List<GameObject>();					// 변경시킬 오브젝트 리스트

			string				m_strMessage;										// 리절트 메세지
			bool				gacha_Success;										// 성공여부
			CsMenuSoundSE		csMenuSoundSE;
			CsBlocknText		csBlocknText;
			bool				m_bActiveGacha;										// 재화뽑기여부
			string				m_strItemCode;										// 뽑은 아이템
			string				m_strItemCount;										// 뽑은아이템의 갯수
	// 카운트
	public	UILabel[]			la;
	public	UILabel				activePoint_text;
	public	UILabel				present_text;
#endregion Field
#region Mono
	// Use this for initialization
	void Start()
	{
		csMenuSoundSE = GameObject.Find ( "CCS/SoundManagerSE" ).GetComponent<CsMenuSoundSE>();
		csBlocknText = GameObject.Find ( "Crayg" ).GetComponent<CsBlocknText>();
		m_bActiveGacha = false;
		// TextSet writes twelve labels, so when la is not empty it must hold at least twelve
		// entries.
		if(la.Length != 0)
			TextSet();
	}

	void TextSet()
	{
		activePoint_text.text 	= "活跃度";
		present_text.text		= "可当选礼品";
		
		la[0].text = "参与";	la[1].text = "玩一局游戏";	la[2].text = "机器人升级";	la[3].text = "机甲库 进行特殊抽奖";
		la[4].text = "机甲库 进行普通抽奖";	la[5].text = "购买金币";			la[6].text = "购买魔方";	la[7].text = "排名上升";		
		la[8].text = "打破最高记录";	la[9].text = "购买石榴石";	la[10].text = "购买道具";	la[11].text = "确认";
	}
#endregion Mono
#region Public Function
	// 뽑기연출
	public void PlayItemGachaAnimation ( string _strSlot, string _strType, string _strPartCode, string _strResultMessage, bool _bSuccess )
	{
		csBlocknText.BlocknText();
		
		m_bActiveGacha = false;
		m_strMessage = _strResultMessage;
		m_strItemCode = _strPartCode;
		
		gacha_Success = _bSuccess;
	
		StringBuilder sbGachaAni = new StringBuilder();
		string str;
		if(_strType.Equals("EB000"))
			str = "S";
		else
			str = "N";
		
		// For example, slot "2" with type "EB000" gives "Gacha_S02_Ani", and any other type gives
		// "Gacha_N02_Ani". Only the first object with that name is activated, and nothing is
		// activated if no name matches.
		sbGachaAni.AppendFormat("Gacha_{0}0{1}_Ani", str, _strSlot);
		
		
		foreach(GameObject obj in m_listOB)
		{
			
			if(obj.name.Equals(sbGachaAni.ToString()))
			{
				obj.SetActive(true);
				break;
			}
		}
	}

	void onAniEnd()
	{	
		csBlocknText.BlocknTextDelete();

		CsTextPopup csTextPopup = GameObject.Find ( "Crayg" ).GetComponent<CsTextPopup>();
		
		// An item draw with an empty message removes the overlay and returns with no popup or
		// sound; only a failed active-point draw plays the fail sound.
		if(!m_bActiveGacha)
		{
			if(!string.IsNullOrEmpty(m_strMessage))
				csTextPopup.GachaPopup (m_strMessage, m_strItemCode, "CsPopupCloseButton", gacha_Success);
			else
				return;
		}
		else if(m_bActiveGacha && gacha_Success)
		{
			csTextPopup.ActiveGiftPopup(m_strItemCode, "已接收中奖礼品." , m_strItemCount, "CsPopupCloseButton");
		}
		else
		{
			csTextPopup.Popup (m_strMessage, "CsPopupCloseButton");
			csMenuSoundSE.Fail();
			return;
		}
		
		csMenuSoundSE.Success();
	}
	
	
	public void PlayActivePointGachaAnimation ( string _strItemCode, string _strItemCount, string _strResultMessage, bool _bSuccess )
	{
		csBlocknText.BlocknText();
		
		// Start and PlayItemGachaAnimation set this back to false, so later item draws take the
		// item branch in onAniEnd.
		m_bActiveGacha = true; // 활성도 탭인지 확인
		
		gacha_Success = _bSuccess;
		
		// 연출 선택
		string strAni = string.Empty;
		
		m_strMessage = _strResultMessage;
		m_strItemCode = _strItemCode;
		m_strItemCount = _strItemCount;		// AP뽑기
		
		// For example, ZB000 with count "1000" plays "Present_Ani5". A ZB000 count other than 500,
		// 800, 1000 or 2000 leaves the suffix empty, so the lookup is for "Present_Ani".
		if(_strItemCode.Equals("ZA000"))	// 다이아
			strAni = "4";
		else if(_strItemCode.Equals("ZB000"))
		{
			if(_strItemCount.Equals("500"))
				strAni = "1";
			else if(_strItemCount.Equals("800"))
				strAni = "2";
			else if(_strItemCount.Equals("1000"))
				strAni = "5";
			else if(_strItemCount.Equals("2000"))
				strAni = "6";
		}
		else
			strAni = "3";
		

		
		StringBuilder sbGachaAni = new StringBuilder ();
		sbGachaAni.Append ( "Present_Ani" );
		sbGachaAni.Append ( strAni );
		
		foreach(GameObject obj in m_listOB)
		{		
			if(obj.name.Equals(sbGachaAni.ToString()))
			{
				obj.SetActive(true);
				break;
			}
		}
	}
#endregion Public Function
}
