/// <summary>
/// 캐릭터의 상태를 항상 체크 하여 알맞은 동작을 취할 수 있도록 CharStatus로 관리한다.
/// @ 작성자는 Status가 나올때마다 해당하는 모션 클립을 PlayerAnimeState에 등록해줘야 한다.
/// If you create GameObject, Prepend file name about "Character/Player/PlayerStatus" 'PlayerStatus'!!
/// </summary>
using UnityEngine;

//-------------------------------------------------
enum CharStatus
{
	/// <summary>
	/// Explicit values; a new state should take the next free number after Dash (9).
	/// </summary>
	Stand    = 0,		//  0	서 있는 상태	
	Run      = 1,		//	1	달리는 상태					(Stand에서 HorScroll 이 활성화되면 달린다)
	Jump     = 2,		//  2   점프 하는 동안			    (HorScroll 이 활성화 되어있을 동안에 버튼을 눌러서 점프 할 수 있음
	Drop     = 3,		//	3   떨어지는 동안				(jump에서 높이가 0 이하로 되면, 즉 점프키 누르고 서서히 올라갔다가 중력에 의해서 다시 떨어질때)
	Attack   = 4,		//  4	공격단계
	Attacked = 5,       //  5   공격당했을때
	Gun      = 6,		//  6   총쏘기
	ChoSpeed = 7,		//	7   초스피드 
	Dead     = 8 ,		//  8   사망단계
	Dash   	 = 9,		//	9	대시				(Dash에서 애니메이션 모션 넣어줌)
} ;

enum PlayerNum
{
	/// <summary>
	/// Elias, Leira and Varns share their values with PartBookSelectCharacter.
	/// </summary>
	Elias  = 0,
	Leira  = 1,
	Varns  = 2,
	Friend = 3,
};

enum UserStatus
{
	Normal	= 0,
	Guest  	= 1,
	/// <summary>
	/// Wrong jumps to 200, leaving a gap after Guest.
	/// </summary>
	Wrong 	= 200,
} ;
//--------------------------------------------------

enum Mob_Status
{
	/// <summary>
	/// Values run 0..8 with no gaps.
	/// </summary>
	Stand    	 = 0,		//  0	서 있는 상태	(제자리에서 기다린다)
	Move     	 = 1,		//	1	달리는 상태		(속력을 가진다)
	Attack   	 = 2,		//  2   몹이 공격할때
	Attacked 	 = 3,		//  3   몹이 플레이어에게 공격 당할때
	JumpAttacked = 4,		//  4	점프공격을 받았을때
	GunAttacked  = 5,		//  5	총알에 맞았을때
	AttackAfter  = 6,       //  6   공격한 후		
	Dead     	 = 7,		//  7   사망단계
	Delete   	 = 8,		//  8   사망단계	
} ;

enum Boss_Status
{
	/// <summary>
	/// Att1..Att5 are consecutive, 3..7, so an attack number n maps to Att1 + n - 1.
	/// </summary>
	Stand  		 = 0,		//  0	서 있는 상태		(제자리에서 기다린다)
	Dash   		 = 1,		//	1	달리는 상태			(속력을 가진다)
	Back   		 = 2,		//  2   몹이 뒤로 back 할때
	Att1   		 = 3,		//	3	1번공격
	Att2   		 = 4,		//  4   2번공격
	Att3   		 = 5,		//  5   3번공격
	Att4   		 = 6,		//  6   4번공격
	Att5   		 = 7,		//  7   5번공격
	Dmg    		 = 8,		//  8   피격
	Enter  		 = 9,		//  9   등장
	Dead     	 = 10,		//  10   사망단계	
	Delete   	 = 11,		//  11   사망후 지워저ㅙ야하는상태
} ;

enum MagnetMode
{
	Not				= 0,		// 항상 타겟 아이템을 끌어당긴다
	Booster			= 1,		// 부스터 발동시 항상 끌어당기고 불발동시 끌어당김 해제
	Item			= 2,
	Pet				= 3,
};

enum PartBookSelectCategory
{
	/// <summary>
	/// Part book categories 0..7, in menu order.
	/// </summary>
	Head	= 0,
	Body	= 1,
	Arms	= 2,
	Legs	= 3,
	Weapon	= 4,
	Gun		= 5,
	Card	= 6,
	Pet		= 7,
};

public enum PartBookSelectCharacter
{
	Elias	= 0,
	Leira	= 1,
	Varns	= 2,
	/// <summary>
	/// NOVA (3) takes the slot that PlayerNum gives to Friend.
	/// </summary>
	NOVA	= 3,
	Common	= 4,
};

public enum STAGE_MODE
{
	/// <summary>
	/// Stage kinds numbered from 0.
	/// </summary>
	NORMAL	= 0,
	BOSS	= 1,
	FEVER	= 2,
};

/// <summary>
/// The player's status as the bosses compare it; MOVE_IN_BACK is the status 7 (ChoSpeed) that CsBoss2
/// compares as a literal.
/// </summary>
enum CHARACTERSTATUS
{
	MOVE_IN_BACK = 7,
};

/// <summary>
/// Status codes whose names are sent (ClientStatus) and compared (ServerStatus) as text.
/// </summary>
enum ClientStatus
{
	BPC0000,
};

enum ServerStatus
{
	BPS0000,
	BPS0001,
};

/// <summary>
/// The scene numbers each lobby manager stores in classPlayer.currentscenenum and prevscenenum.
/// </summary>
enum SAVE_DATA
{
	SCENE_MAIN      = 1,
	SCENE_GARAGE    = 2,
	SCENE_PART      = 3,
	SCENE_SHOP      = 4,
	SCENE_GAMESTART = 5,
	SCENE_FRIEND    = 6,
	SCENE_MAIL      = 7,
	SCENE_SETTING   = 8,
};
