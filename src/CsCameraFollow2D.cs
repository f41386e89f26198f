using UnityEngine;

/// <summary>
/// Camera sits at its starting position plus an offset that follows this object's x and the
/// player's height.
/// </summary>
public class CsCameraFollow2D : MonoBehaviour {

	/*----------------------------------*
	 * 변수.
	 *----------------------------------*/
	
	//주인공 Transform.
	Transform player;
	//기준 좌표.
	public Vector3 oldCameraPos;	
	
	//스크롤 범위.
	float scrollWidth = 1.2f;
	/// <summary>
	/// The vertical offset is clamped to the range 0 to 3.6.
	/// </summary>
	float scrollHeight = 3.6f;	
	
	
	/// <summary>
	/// The z offset is fixed at 1, so the camera is pushed 1 unit along z from its start each
	/// frame.
	/// </summary>
	Vector3 scrollPos = Vector3.zero;
	
	/*----------------------------------*
	 * Start().
	 *----------------------------------*/
	void Start () {
		//플레이어 오브젝트.
		player = GameObject.Find("Player").transform;
		
		//카메라의 기준좌표 = 카메라의 좌표.
		oldCameraPos = Camera.main.transform.position;
	}
	/*----------------------------------*
	 * Update().
	 *----------------------------------*/
	void Update () {
		//스크롤할 x좌표.
		scrollPos.x = transform.position.x;
		
		//스크롤할 y좌표 (- 주인공의 y좌표부터 계산).
		scrollPos.y = player.position.y - 2.4f;
		
		//스크롤할 좌표 z에 기준 z값 넣기.
		scrollPos.z = 1f;
		
		//바닥 이하로 내려가는 것을 방지. 
		if(scrollPos.y <= 0)
		{
			// With the player below 2.4 the camera holds its ground-level height.
			scrollPos.y = 0;
		}
		else if(scrollPos.y > scrollHeight)
		{
			scrollPos.y = scrollHeight;
		}
		
		//카메라의 기준점에 스크롤좌표 더해주기.
		Camera.main.transform.position = oldCameraPos + scrollPos;
		
	}
	
	/*---------------------------------*
	    * OnGUI().
	    *---------------------------------*/
	void OnGUI()
    {
		
	}
}
