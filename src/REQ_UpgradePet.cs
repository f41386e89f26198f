/*
 * Request body for a pet upgrade; here petNum is an integer, not a code.
 */
using UnityEngine;
using JsonFx;
using SimpleJSON;

// 펫 강화
public class REQ_UpgradePet
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
	public int petNum;
	public string purchaseKey;
}
