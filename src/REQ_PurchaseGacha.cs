/*
 * JSON request body for a gacha purchase, adding character and item codes to the usual fields.
 */
using UnityEngine;

using JsonFx;
using SimpleJSON;

public class REQ_PurchaseGacha
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
	public string chaCode;
	public string itemCode;
	public string purchaseKey;
}
