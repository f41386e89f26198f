/*
 * Static helpers: digit-to-letter and prefixed-number conversions, coroutines that fade a sprite
 * or load a remote profile picture, and writing bytes to a file beside the persistent data folder.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System;
using System.Runtime.CompilerServices;


public static class CsUtil{
	private const string m_strConvertString = "a,b,c,d,e,f,g,h,i,j";

	/// <summary>
	/// Converts the int to eng.
	/// </summary>
	/// <returns>The int to eng.</returns>
	/// <param name="_string">String.</param>
	public static string ConvertIntToEng(string _string){
		if (string.IsNullOrEmpty(_string)) {
			return null;		
		}

		string strTemp = _string;
		string[] strArray = m_strConvertString.Split(',');
		char[] charTemp = _string.ToCharArray();
		for (int i = 0; i < charTemp.Length; i++) {
			string strIndex = charTemp[i].ToString();
			int x;
			bool bCheck = int.TryParse(strIndex, out x);			
			if(!bCheck){
				continue;
			}
			// Each digit maps to the letter at that index of m_strConvertString, and every
			// occurrence is replaced at once, so "a12" becomes "abc"; later repeats of a digit
			// find nothing left to replace.
			strTemp = strTemp.Replace(strIndex,strArray[x]);		
		}
		return strTemp;	
	}
	/// <summary>
	/// Hide the specified _spr.
	/// </summary>
	/// <param name="_spr">Spr.</param>
	public static IEnumerator Hide(tk2dAnimatedSprite _spr, float time){
		Color c = _spr.color;
		// Alpha drops by time every 0.01 seconds until it reaches zero or below, so time 0.1 fades
		// out in about ten steps.
		while (c.a > 0) {
			yield return new WaitForSeconds(0.01f);
			c.a -= time;
			_spr.color = c;
		}
	}
	/// <summary>
	/// Sets the profile image.
	/// </summary>
	/// <param name="_ob">Ob.</param>
	/// <param name="_strUrl">String URL.</param>
	public static IEnumerator SetProfileImage (GameObject _ob, string _strUrl){

		UITexture ut = _ob.GetComponentInChildren<UITexture>();
		if (ut == null) {
			Debug.LogError ("UITexture is null");
			yield break;
		}

		// An empty URL hides the texture; a null downloaded texture leaves it unchanged.
		if (string.IsNullOrEmpty (_strUrl)) {
			ut.enabled = false;	
		}else {
			WWW www = new WWW(_strUrl);
			yield return www;
			Texture2D tex = www.texture;
			if (tex != null) {
				ut.shader = Shader.Find("Unlit/Transparent Colored");
				ut.mainTexture = tex;
				ut.enabled = true;
			}
			www.Dispose();
		}

	}
	/// <summary>
	/// Converts the string to int.
	/// </summary>
	/// <returns>The string to int.</returns>
	/// <param name="_string">String.</param>
	public static int ConvertStringToInt(string _string){
		if (string.IsNullOrEmpty(_string)) {
			return -1;
		}
		string strTemp = _string;

		char[] charTemp = _string.ToCharArray();
		
		int index = 0;
		for (int i = 0; i < charTemp.Length; i++) {
			string strIndex = charTemp[i].ToString();
			int x;
			bool num = int.TryParse(strIndex, out x );
			if(num){
				index = i;
				break;
			}
		}

		// Parses from the first digit onward, so "lv12" gives 12; with no digit, index stays 0 and
		// int.Parse throws on the whole string, as it also does for trailing non-digits.
		string CheckString = _string.Substring(index,_string.Length - index);

		return int.Parse(CheckString);		
	}
	/// <summary>
	/// Saves to file.
	/// </summary>
	/// <param name="byteData">Byte data.</param>
	/// <param name="fileName">File name.</param>
	public static void SaveFileToPersistentDataPath(byte[] byteData, string fileName) {

		string path = pathForDocumentsFile(fileName);
				
		// FileMode.Create overwrites any existing file of that name.
		FileStream file = new FileStream(path, FileMode.Create);
		file.Seek(0, SeekOrigin.Begin);
		file.Write(byteData, 0, byteData.Length);
		file.Close ();	
	}
	/// <summary>
	/// Pathes for documents file.
	/// </summary>
	/// <returns>The for documents file.</returns>
	/// <param name="filename">Filename.</param>
	public static string pathForDocumentsFile(string filename) {
		string path = Application.persistentDataPath;
		// Drops the last path segment, so the file lands in the parent of persistentDataPath.
		path = path.Substring(0, path.LastIndexOf('/'));
		return System.IO.Path.Combine(path, filename);
	}

}
