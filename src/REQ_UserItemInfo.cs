/*
 * Request payload with status, time, request code and user id, for JSON serialization.
 */
using UnityEngine;

public class REQ_UserItemInfo
{
    public string clientStatus;     //클라이언트 상태 값 ("클라이언트 기능 정해진 값")
    public string requestDate;      //요청 시간
    public string requestCode;      //본인 식별 시리얼 값

    public long userId;             //유저 고유번호
}
