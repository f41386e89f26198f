/*
 * Turns NGUI press, release and drag events on this object into player actions while the player is
 * alive and not in status 7. A press on the right half of the screen attacks. A press on the left
 * half jumps or uses a character-specific air move. Each press is stored by touch ID in
 * m_TouchList so that its release can be matched, and the list is emptied whenever the component
 * is disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsPlayerTouch : MonoBehaviour
{
	
	private CsInGamePlayerData csInGamePlayerData;
	private CsPlayer csPlayer;
		
	public GameObject _InputHandleObject;
	
	public float dragThreshold = 30.0f;  

	// 터치 저장
	protected Dictionary<int, TouchInfo> m_TouchList = new Dictionary<int, TouchInfo>();
	
	// Use this for initialization
	void Start ()
	{	
		csPlayer = GameObject.Find( "Player" ).GetComponent<CsPlayer>();
		csInGamePlayerData = GameObject.Find( "GlobalData" ).GetComponent<CsInGamePlayerData>();
	}
	
	// 터치 초기화
	void OnDisable(){
		m_TouchList.Clear();
	}
	
	void OnClick(){
	}
	
	void OnPress(bool isPressed){
		if(!csPlayer.isDead && csPlayer.characterStatus != 7){
			if(isPressed){	// 터치중
				// Drops any entry left over for this touch ID so the Add below cannot throw on a
				// duplicate key.
				m_TouchList.Remove(UICamera.currentTouchID);
				
					TouchInfo kInfo = new TouchInfo();
					kInfo.touchPos = UICamera.currentTouch.pos;
					kInfo.touchOffset = Vector2.zero;
				
				// A press exactly at Screen.width / 2 passes neither test, so it neither attacks
				// nor jumps but is still stored.
				if(kInfo.touchPos.x > Screen.width * 0.5f){
						RightClick();
					}
				if(kInfo.touchPos.x < Screen.width * 0.5f){
						LeftClick();
						// LeftClick reads the count from before this press. The count is raised on
						// every left press, landed or not, even when LeftClick does nothing.
						csPlayer.twoJump ++;
					}
					m_TouchList.Add(UICamera.currentTouchID, kInfo);
			} else {	// 터치 해제
				TouchInfo kInfo;
				// Only a touch that was recorded by a press gets released, whichever half of the
				// screen it started on.
				if(m_TouchList.TryGetValue(UICamera.currentTouchID, out kInfo)){

					LeftRelease();

					m_TouchList.Remove(UICamera.currentTouchID);
				}
			}
		}
	}
	void OnDrag(Vector2 delta)
	{
		TouchInfo kInfo;
		if(m_TouchList.TryGetValue(UICamera.currentTouchID, out kInfo)){
			// TouchInfo is a class, so this updates the stored entry in place.
			kInfo.touchOffset += delta;
		}
		
	}

	
	void LeftClick(){
		
		if(csPlayer.m_bAction){
		if(Time.timeScale != 0 && csPlayer.startRun && csPlayer.startBackground > 0 && csPlayer.characterStatus != 7 && !csPlayer.goBooster){

			if(csPlayer.isLand){
				csPlayer.Jump();
				ClassMissionContents.missionjump.Value++;
			}else if(!csPlayer.isLand){
				if(csPlayer.twoJump == 0){
					csPlayer.Jump();
					ClassMissionContents.missiontwojump.Value++;
				}else if(csPlayer.twoJump == 1){
					if(csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar] == "B0000")
						csPlayer.TrippleJump();
					else if(csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar] == "D0000"){
					
						csPlayer.Dash();
					}else if(csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar] == "C0000"){
						csPlayer.DownHill();
					}
				}
			}
		}}
	}
	
	void LeftRelease(){
		
		if(Time.timeScale != 0 && csPlayer.startRun && csPlayer.startBackground > 0 && !csPlayer.useBooster && !csPlayer.goBooster){
		csPlayer.varnsJump = false;
		}
	}
	
	void RightClick(){
		if(csPlayer.m_bAction){
		if(Time.timeScale != 0 && csPlayer.startRun && csPlayer.startBackground > 0 && csPlayer.characterStatus != 7 && !csPlayer.goBooster){

			csPlayer.StartCoroutine("Attack");
		}
		}
	}

	protected class TouchInfo
	{
		public Vector2 touchPos;
		public Vector2 touchOffset;
	}

}
