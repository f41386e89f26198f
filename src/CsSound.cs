/*
 * Plays one-shot sound effects for other scripts through NGUITools.PlaySound, mostly one public
 * method per AudioClip field set in the inspector. Each method first checks that the option string
 * seonoff equals "On", so sound effects follow the player's setting at the moment of each call.
 * All sounds share the volume vol and the pitch pit, which Start sets to 1.
 */
using UnityEngine;

public class CsSound : MonoBehaviour {
	
	private CsInGamePlayerData csInGamePlayerData;
	private CsLand csLand;
	private CsOptionSetting csOptionSetting;
	
	public AudioClip coinget;
	public AudioClip bigcoinget;
	public AudioClip itemget;
	public AudioClip bossattacked;
	public AudioClip bossboom;
	public AudioClip bossmove;
	public AudioClip bossgatt1;
	public AudioClip bossgatt2;
	public AudioClip bossgatt3;
	public AudioClip bossgatt4;
	public AudioClip bossgatt5;
	
	public AudioClip bossaatt1;
	public AudioClip bossaatt2;
	public AudioClip bossdatt1;
	public AudioClip fiverattacked;
	public AudioClip fiverboom;
	
	public AudioClip mobattacked;
	public AudioClip mobboom;
	public AudioClip meteo;
	public AudioClip trapboom;
	
	public AudioClip ZYA00;
	public AudioClip ZYB00;
	public AudioClip ZYC00;
	public AudioClip ZYD00;
	public AudioClip ZYE00;
	public AudioClip ZYF00;
	public AudioClip ZYG00;
	public AudioClip ZYH00;
	public AudioClip ZYI00;
	public AudioClip ZYJ00;
	
	
	public AudioClip jump;
	public AudioClip sjump;
	public AudioClip attacked;
	public AudioClip boom;
	public AudioClip drop;
	public AudioClip stepon;

	public AudioClip comboattack;
	public AudioClip attacksword;
	public AudioClip attackdagger;
	public AudioClip attackfist;
	public AudioClip attackrifle;
	public AudioClip attackpistol;
	public AudioClip attackbazuka;
	public AudioClip laserrifle;
	public AudioClip laserpistol;
	public AudioClip laserbazuka;
	
	public AudioClip boomrifle;
	public AudioClip boompistol;
	public AudioClip boombazuka;
	
	public AudioClip boosteremp;
	public AudioClip boostercho;
	public AudioClip tag;
	
	public AudioClip laseralert;
	public AudioClip bossalert;
	
	/// <summary>
	/// Public, so other components can read or change it. Start resets it to 1, and each later call
	/// uses whatever value it holds at that moment.
	/// </summary>
	public float vol;
	/// <summary>
	/// Pitch passed to every call; nothing here changes it after Start.
	/// </summary>
	float pit;
	
	void Start () {
		// The three objects are found by exact name. If one is missing, GetComponent is called on
		// null and Start throws, which can leave csOptionSetting unset so that every sound method
		// throws as well.
		csInGamePlayerData = GameObject.Find( "GlobalData" ).GetComponent<CsInGamePlayerData>();
		csLand = GameObject.Find( "LandManager" ).GetComponent<CsLand>();
		csOptionSetting = GameObject.Find("Option").GetComponent<CsOptionSetting>();
		
		vol = 1;
		pit = 1;
		
	}
	
	void Update () {	
		
	}
	
	public void MobAttacked(){
		// Equals is an ordinal, case-sensitive match, so any value other than exactly "On"
		// silences the call; a null seonoff throws NullReferenceException instead.
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (mobattacked, vol, pit);
		}
	}
	
	public void MobBoom(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (mobboom, vol, pit);
		}
	}
	
	public void Meteo(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (meteo, vol, pit);
		}
	}
	
	/// <summary>
	/// CsTrap calls this both when the player runs into a trap and when a skill destroys it, so
	/// both events share one clip.
	/// </summary>
	public void TrapBoom(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (trapboom, vol, pit);
		}
	}
	
	public void CoinGet(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (coinget, vol, pit);
		}
	}
	
	public void BigCoinGet(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (bigcoinget, vol, pit);
		}
	}
	
	public void ItemGet(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (itemget, vol, pit);
		}
	}
	
	public void CutSceneVoice(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		}
	}
	
	/// <summary>
	/// Jump and SJump are separate entries so the two jumps can use different clips; each plays
	/// only its own.
	/// </summary>
	public void Jump(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (jump, vol, pit);
		}
	}
	public void SJump(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (sjump, vol, pit);
		}
	}
	
	public void StepOn(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (stepon, vol, pit);
		}
	}
	
	/// <summary>
	/// Attacked, Boom, Drop and ComboAttack play the general hit, explosion, drop and combo clips
	/// with no condition beyond the setting.
	/// </summary>
	public void Attacked(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (attacked, vol, pit);
		}
	}
	
	public void Boom(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (boom, vol, pit);
		}
	}
	
	public void Drop(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (drop, vol, pit);
		}
	}
	
	public void ComboAttack(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (comboattack, vol, pit);
		}
	}
	
	/// <summary>
	/// The methods from here to BazukaAttack each map to one weapon attack clip; RifleLaser to
	/// BazukaLaser use the laser clips instead.
	/// </summary>
	public void SwordAttack(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (attacksword, vol, pit);
		}
	}
	
	public void DaggerAttack(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (attackdagger, vol, pit);
		}
	}
	
	public void FistAttack(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (attackfist, vol, pit);
		}
	}
	
	public void RifleAttack(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (attackrifle, vol, pit);
		}
	}
	
	public void PistolAttack(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (attackpistol, vol, pit);
		}
	}
	
	public void BazukaAttack(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (attackbazuka, vol, pit);
		}
	}
	
	public void RifleLaser(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (laserrifle, vol, pit);
		}
	}
	
	public void PistolLaser(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (laserpistol, vol, pit);
		}
	}
	
	public void BazukaLaser(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (laserbazuka, vol, pit);
		}
	}
	public void BoosterEMP(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (boosteremp, vol, pit);
		}
	}
	public void BoosterCho(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (boostercho, vol, pit);
		}
	}
	public void Tag(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (tag, vol, pit);
		}
	}
	/// <summary>
	/// LaserAlert and BossAlert play warning clips the same way. The setting is checked at call
	/// time, so a warning sent while effects are off is simply not heard and is not replayed later.
	/// </summary>
	public void LaserAlert(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (laseralert, vol, pit);
		}
	}
	
	public void BossAlert(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (bossalert, vol, pit);
		}
	}
	
	
	/// <summary>
	/// Fiver variants of the hit and explosion sounds, with their own clips fiverattacked and
	/// fiverboom.
	/// </summary>
	public void FiverAttacked(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (fiverattacked, vol, pit);
		}
	}
	
	public void FiverBoom(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (fiverboom, vol, pit);
		}
	}
	
	/// <summary>
	/// Boss sounds: BossAttacked and BossBoom for hits and destruction, then BossMove and the
	/// numbered BossGAtt, BossAAtt and BossDAtt methods, each bound to the clip with the matching
	/// lowercase name.
	/// </summary>
	public void BossAttacked(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (bossattacked, vol, pit);
		}
	}
	
	public void BossBoom(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (bossboom, vol, pit);
		}
	}
	public void BossMove(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (bossmove, vol, pit);
		}
	}
	public void BossGAtt1(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (bossgatt1, vol, pit);
		}
	}
	public void BossGAtt2(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (bossgatt2, vol, pit);
		}
	}
	public void BossGAtt3(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (bossgatt3, vol, pit);
		}
	}
	public void BossGAtt4(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (bossgatt4, vol, pit);
		}
	}
	public void BossGAtt5(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (bossgatt5, vol, pit);
		}
	}
	public void BossAAtt1(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (bossaatt1, vol, pit);
		}
	}
	public void BossAAtt2(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (bossaatt2, vol, pit);
		}
	}
	public void BossDAtt1(){
		if(csOptionSetting.option.seonoff.Equals("On")){
		NGUITools.PlaySound (bossdatt1, vol, pit);
		}
	}
	
	
}
