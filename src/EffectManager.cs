/*
 * Loads seven effect prefabs from Resources in Start, and most public methods then spawn one of
 * them at the target transform's position plus an (x, y, z) offset, scheduling its destruction
 * after a short delay. Some effects are parented to the target so they follow it, and others stay
 * in world space. The prefabs and the camera reference are set only in Start, so these methods
 * need Start to have run first. MobAttackedEffect also sets the camera's weaponearthQuake flag,
 * and Critical increments a mission counter.
 */
using UnityEngine;

public class EffectManager :MonoBehaviour {

	private CsInGamePlayerData csInGamePlayerData;
	private CsCameraMove csCameraMove;

	private GameObject mobAttackedResource;
	private GameObject mobElecResource;
	private GameObject mobExpResource;
	private GameObject mobDefenceResource;
	private GameObject criticalResource;
	private GameObject missResource;
	private GameObject moneyattackedResource;

	private GameObject mobAttackedEffect;
	private GameObject mobAttackedElec;
	private GameObject mobExpEffect;
	private GameObject mobDefenceEffect;
	private GameObject criticalEffect;
	private GameObject missEffect;
	private GameObject moneyattackedEffect;

	void Start( ) {

		csInGamePlayerData = GameObject.Find( "GlobalData" ).GetComponent<CsInGamePlayerData>( );
		csCameraMove = GameObject.Find( "CameraManager" ).GetComponent<CsCameraMove>( );

		mobAttackedResource = Resources.Load( "Prefabs/MainGame/MobAttacked" ) as GameObject;
		mobElecResource = Resources.Load( "Prefabs/MainGame/MobElecEffect" ) as GameObject;
		mobExpResource = Resources.Load( "Prefabs/MainGame/MobExpEffect" ) as GameObject;
		mobDefenceResource = Resources.Load( "Prefabs/MainGame/MobDefence" ) as GameObject;
		criticalResource = Resources.Load( "Prefabs/MainGame/Critical" ) as GameObject;
		missResource = Resources.Load( "Prefabs/MainGame/Miss" ) as GameObject;
		moneyattackedResource = Resources.Load( "Prefabs/MainGame/FiverMobAttacked" ) as GameObject;
	}

	// Update is called once per frame
	void Update( ) {

	}

	public void MobAttackedEffect( Vector3 pos , Transform transform , float x , float y , float z ) {

		csCameraMove.weaponearthQuake = true;

		mobAttackedEffect = null;

		// The passed-in pos is overwritten, so its value is ignored. For example, a target at (2,
		// 0, 5) with an offset of (0, 1, 0) spawns the effect at (2, 1, 5).
		pos.x = transform.position.x + x;
		pos.y = transform.position.y + y;
		pos.z = transform.position.z + z;

		mobAttackedEffect = Instantiate( mobAttackedResource , pos , Quaternion.identity ) as GameObject;

		Destroy( mobAttackedEffect , 0.4f );
	}

	public void MobAttackedElec( Vector3 pos , Transform transform , int status , float x , float y , float z ) {

		mobAttackedElec = null;

		pos.x = transform.position.x + x;
		pos.y = transform.position.y + y;
		pos.z = transform.position.z + z;

		mobAttackedElec = Instantiate( mobElecResource , pos , Quaternion.identity ) as GameObject;
		// Parenting makes the spark follow the target and go away when the target is destroyed.
		mobAttackedElec.transform.parent = transform;

		// Only statuses 3, 4 and 5 schedule destruction. With any other status, the instance lives
		// until its parent is destroyed.
		if ( status == 3 || status == 5 ) {

			Destroy( mobAttackedElec , 0.8f );

		} else if ( status == 4 ) {

			Destroy( mobAttackedElec , 0.4f );

		}
	}

	public void Critical( Vector3 pos , Transform transform , float x , float y , float z ) {

		criticalEffect = null;

		pos.x = transform.position.x + x;
		pos.y = transform.position.y + y;
		pos.z = transform.position.z + z;

		criticalEffect = Instantiate( criticalResource , pos , Quaternion.identity ) as GameObject;
		criticalEffect.transform.parent = transform;

		Destroy( criticalEffect , 0.4f );

		// 기본미션 : 크리티컬!로 적 ? 공격
		ClassMissionContents.missioncritical.Value++;
	}

	public void MobDead( Vector3 pos , Transform transform , bool oneTime , float x , float y , float z ) {

		// Setting oneTime to false below only changes this method's copy, and the caller's
		// variable keeps its value.
		if ( oneTime ) {

			oneTime = false;
			mobExpEffect = null;

			pos.x = transform.position.x + x;
			pos.y = transform.position.y + y;
			pos.z = transform.position.z + z;

			mobExpEffect = Instantiate( mobExpResource , pos , Quaternion.identity ) as GameObject;
			mobExpEffect.transform.parent = transform;

			Destroy( mobExpEffect , 0.4f );
		}
	}

	public void MobDeffenceEffect( Vector3 pos , Transform transform , float x , float y , float z ) {

		mobDefenceEffect = null;

		pos.x = transform.position.x + x;
		pos.y = transform.position.y + y;
		pos.z = transform.position.z + z;

		// Left unparented, so the effect stays where it was spawned even if the target moves.
		mobDefenceEffect = Instantiate( mobDefenceResource , pos , Quaternion.identity ) as GameObject;

		Destroy( mobDefenceEffect , 0.15f );
	}

	public void MissEffect( Vector3 pos , Transform transform , float x, float y, float z ) {

		missEffect = null;

		pos.x = transform.position.x + x;
		pos.y = transform.position.y + y;
		pos.z = transform.position.z + z;

		missEffect = Instantiate( missResource , pos , Quaternion.identity ) as GameObject;
		missEffect.transform.parent = transform;

		Destroy( missEffect , 0.4f );
	}

	public void MoneyEffect( Vector3 pos , Transform transform , bool boss , float x , float y , float z ) {

		moneyattackedEffect = null;

		pos.x = transform.position.x + x;
		pos.y = transform.position.y + y;
		pos.z = transform.position.z + z;

		moneyattackedEffect = Instantiate( moneyattackedResource , pos , Quaternion.identity ) as GameObject;

		// Boss hits leave the effect in world space for 1 second, and other hits attach it to the
		// target for 0.4 seconds.
		if ( boss == false ) {

			moneyattackedEffect.transform.parent = transform;
			Destroy( moneyattackedEffect , 0.4f );

		} else {

			Destroy( moneyattackedEffect , 1.0f );
		}	
	}
}
