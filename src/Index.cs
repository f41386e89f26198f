/*
 * Performs the opening key exchange with the server. Start resets the shared sequence and launches
 * Work, which makes a fresh RSA key pair, sends its public modulus and exponent in an
 * AES-encrypted JSON request, and keeps the private key as XML. Parser decrypts the reply,
 * recovers two server keys with that private key, stores them as uk and temp in the shared global
 * data and builds sk from them. GetIsLoad turns true only on the server's success status.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using JsonFx;
using System;
using System.Text;
using SimpleJSON;
using System.Xml;

public class Index : MonoBehaviour
{
	private CsBlocknText csBlocknText;
	private CsGlobalData csGlobalData;

	/// <summary>
	/// Written by Work before the request goes out and read by Parser, so a reply can only be
	/// handled after Work has reached that point.
	/// </summary>
	private string privateKeyText;
	private string serverStatus;
	private string serverRequestCode;

	private bool load;

	// Use this for initialization
	void Start ()
	{
		csGlobalData = GameObject.Find ("GlobalData").GetComponent<CsGlobalData> ();
		csBlocknText = GameObject.Find ("Crayg").GetComponent<CsBlocknText> ();
		// Each request embeds seq as five digits, and Parser advances it after every reply.
		csGlobalData.globalData.seq = 0;
		
		StartCoroutine ("Work");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public bool GetIsLoad ()
	{
		return load;
	}
	
	public IEnumerator Work ()
	{
		RSAParameters privateKey = RSA.Create ().ExportParameters (true);
		// Only Modulus and Exponent are copied, so exporting this object yields the public half
		// alone.
		RSAParameters publicKey = new RSAParameters ();
		publicKey.Modulus = privateKey.Modulus;		
		publicKey.Exponent = privateKey.Exponent;
		
		using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider()) {
			rsa.ImportParameters (publicKey);
			string publicKeyText = rsa.ToXmlString (false);
			
			rsa.ImportParameters (privateKey);
			privateKeyText = rsa.ToXmlString (true);
			
			XmlDocument xml = new XmlDocument ();
			xml.LoadXml (publicKeyText);
			XmlNode node1 = xml.SelectSingleNode ("RSAKeyValue/Modulus");
			XmlNode node2 = xml.SelectSingleNode ("RSAKeyValue/Exponent");

			string UUID = SystemInfo.deviceUniqueIdentifier;


			
			REQ_Index req = new REQ_Index { ClientStatus = "00C0000",
				RequestDate = System.DateTime.Now.ToString ("yyyyMMddHHmmss"), 
				RequestCode = UUID.Substring(Mathf.Abs(15-UUID.Length)) + csGlobalData.globalData.seq.ToString ("00000"),
				Modulus = node1.InnerText, Exponent = node2.InnerText };
			
			StringBuilder output = new StringBuilder ();
			var settings = new JsonWriterSettings { }; 
			var writer = new JsonWriter (output, settings);
			writer.Write (req);
			string message = writer.TextWriter.ToString ();
			
			string data = AESHelper.encrypt (message, DefineString.UK_KEY);
			
			WWWForm form = new WWWForm ();
			form.AddField ("data", data);
			
			StringBuilder builder = new StringBuilder ();
			builder.Append (DefineString.URL_SERVER);
			string http = builder.ToString ();
			
			WWW www = new WWW (http, form);
			// Yielding the WWW suspends the coroutine until the transfer ends; the loop below
			// yields again only while isDone is still false.
			yield return www;

			while (!www.isDone) {
				yield return www;
				Debug.Log (www.progress);
				
			}
			
			if (www.isDone) {
				if (www.error == null) {
					string index = www.data;
					Parser (index);
				} else {
					csBlocknText.BlocknTextDelete ();
					Debug.Log ("ERROR: " + www.error);
					CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup> ();
					csTextPopup.Popup ("通信故障。请重启游戏。", "CsGameQuitButton", false);
				}
			}
		}
		
	}

	public void Parser (string jsonString)
	{
		string temp = jsonString;
		string decryptKey  =  AESHelper.decrypt (temp, DefineString.UK_KEY);
		
		
		JSONNode China = JSON.Parse (decryptKey);
		serverStatus = (string)China ["serverStatus"];
		serverRequestCode = (string)China ["requestCode"];
		// Convert throws FormatException if either key field is not valid Base64.
		byte[] userKeyByte = Convert.FromBase64String ((string)China ["UserKey"]);
		byte[] serverKeyByte = Convert.FromBase64String ((string)China ["ServerKey"]);
		
		
		using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider()) {
			rsa.FromXmlString (privateKeyText);
			
			byte[] descryptUserkey = RSAHelper.RSADecrypt (userKeyByte,
				rsa.ExportParameters (true), false);
			
			byte[] descryptServerkey = RSAHelper.RSADecrypt (serverKeyByte,
				rsa.ExportParameters (true), false);
			
			
			UnicodeEncoding encoding = new UnicodeEncoding ();
			// The decrypted bytes are read as UTF-16 little-endian text.
			csGlobalData.globalData.uk = encoding.GetString(descryptUserkey);
			csGlobalData.globalData.temp = encoding.GetString(descryptServerkey);
			
		}
		
		if (serverStatus.Equals ("00S0000")) {
			csGlobalData.globalData.seq++;
			// Joins the first and last six characters of the server's requestCode around temp; a
			// code shorter than six characters makes Substring throw.
			csGlobalData.globalData.sk = serverRequestCode.Substring(0,6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length-6,6);
			
			load = true;
			
		} else {
			CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup> ();
			csTextPopup.Popup ("Index 通信故障。请重启游戏。", "CsGameQuitButton", false);
			csGlobalData.globalData.seq++;
			csGlobalData.globalData.sk = serverRequestCode.Substring(0,6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length-6,6);
		}

		Debug.Log("index csGlobalData.globalData.sk updated");
}
}
