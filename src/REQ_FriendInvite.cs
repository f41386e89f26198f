using UnityEngine;

public class REQ_FriendInvite
{
	public string clientStatus;    // 요청 구분
	public string requestDate;    // 요청 일시(년월일시분초)
	public string requestCode;    // 요청 구분(거래 키)
	public long userId;    // 사용자 번호
	public string friendId; //	친구 번호 
}
