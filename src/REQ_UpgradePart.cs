/*
 * Request body for a part or card upgrade, which UpgradeCard and UpgradePart serialize to JSON.
 */
using UnityEngine;
using JsonFx;
using SimpleJSON;

// 부품, 카드 강화
public class REQ_UpgradePart
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
	public string partCode;
	public string purchaseKey;
}
