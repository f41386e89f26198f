using UnityEngine;

/// <summary>
/// Combo projectile that flies right, fades past two thirds of the screen and stops hitting past
/// six sevenths.
/// </summary>
public class CsComboAtk : MonoBehaviour
{
	/*------------------------*
	 * 변수.
	 *------------------------*/
	public tk2dAnimatedSprite spr;
	public bool move;
	public float moveSpeed = 4;
	public float alphatime = 0.02f;
	Vector3 moveVelocity = Vector3.zero;
	
	/// <summary>
	/// Init resets movement, collider and alpha so a reused object starts visible and able to hit.
	/// </summary>
	public void Init()
	{
		move = true;
		gameObject.collider.enabled = true;
		spr = GetComponent<tk2dAnimatedSprite>();
		Color color = spr.color;
		alphatime = 0.02f;
		//알파값 초기 설정.
		color.a = 1;
		spr.color = color;
	}
	
	/*------------------------*
	 * Update().
	 *------------------------*/
	void Update ()
	{
		//현재 선딜의 스크린 x좌표 구하기.
	    Vector3 fireposition = Camera.main.WorldToScreenPoint(transform.position); 
		
		//날라가기.
		if(move == true)
		{
			transform.Translate(new Vector3(moveSpeed, 0, 0) * Time.smoothDeltaTime);
		}
		
		//화면의 2/3을 나가게 되면 사라지기.
		if (fireposition.x > Screen.width / 3 * 2)
		{
			// A new fade coroutine starts every frame while the object is past this point.
			StartCoroutine(CsUtil.Hide(spr, alphatime));
		}
		
		//6/7을 나가게 되면 충돌 이벤트 비활성화.
		if (fireposition.x > Screen.width / 7 * 6)
		{
			gameObject.collider.enabled = false;
		}
	}
}
