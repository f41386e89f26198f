/*
 * Defines the JSON request body for a part purchase: part type, part code, purchase key and
 * purchase type.
 */
using UnityEngine;
using JsonFx;
using SimpleJSON;

// 부품
public class REQ_PurchasePart
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
	public string partType;
	public string partCode;
	public string purchaseKey;
	public string purchaseType;
}
