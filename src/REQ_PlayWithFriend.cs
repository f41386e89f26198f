/*
 * Plain request holder: status code, date, request code and user id.
 */
using UnityEngine;
using System.Security.Cryptography;
using JsonFx;
using SimpleJSON;

public class REQ_PlayWithFriend
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;

}
