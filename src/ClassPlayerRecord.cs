/*
 * Holds a player's best results and running totals. It also holds a static set of mission counters
 * shared by the whole program, one MGint per tracked mission event.
 */
using UnityEngine;

public class ClassPlayerRecord
{
	public int	bestscore;
	public int	bestnormalscore;

	public int	bestmoveinstance;
	public int	bestcombo;
	
	public int	bestgetgold;
	public int	bestgetexp;
	
	public int	gameplaycount;
	public int	totalgetgold;
	
    public int rank1;
    public int rank2;
    public int rank3;
	
    public int savestage;		// 스테이지 이어하기용
}

/// <summary>
/// The counters are created when the type is first used, so each one starts out non-null.
/// </summary>
public static class ClassMissionContents
{
	public static	MGint	missionnormalmob = new MGint();
	public static	MGint	missionflyinglmob = new MGint();
	public static	MGint	missionitembox = new MGint();
	public static	MGint	missionbossmob = new MGint();
	
	public static	MGint	missionjump = new MGint();
	public static	MGint	missiontwojump = new MGint();
	public static	MGint	missionjumpattack = new MGint();
	
	public static	MGint	missionmaxcombo = new MGint();
	public static	MGint	missioncritical = new MGint();
	
	public static	MGint	missionitemmagnet = new MGint();
	public static	MGint	missionitemspeed = new MGint();
	public static	MGint	missionitempower = new MGint();
	public static	MGint	missionitemhpup = new MGint();
}
