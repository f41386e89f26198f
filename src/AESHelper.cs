/*
 * Converts strings to and from AES-CBC: encrypt turns UTF-8 text into Base64 ciphertext and
 * decrypt reverses it, so both sides need the same key string and identical cipher settings.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class AESHelper {
	public static string encrypt(string Input, string key) {
		var aes = new RijndaelManaged();
		aes.KeySize = 256;
		aes.BlockSize = 128;
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		// The key string's UTF-8 bytes are used directly as the key, so it must encode to a valid
		// AES key length such as 32 bytes or the assignment throws.
		aes.Key = Encoding.UTF8.GetBytes(key);
		aes.IV = new byte[16];
		var encrypt = aes.CreateEncryptor(aes.Key, aes.IV);
		byte[] encryptedBytes = null;
		using ( var ms = new MemoryStream() ) {
			using ( var cs = new CryptoStream(ms, encrypt, CryptoStreamMode.Write) ) {
				byte[] xXml = Encoding.UTF8.GetBytes(Input);
				cs.Write(xXml, 0, xXml.Length);
			}
			// Read only after the CryptoStream is disposed, which flushes the final padded block.
			encryptedBytes = ms.ToArray();
		}
		return Convert.ToBase64String(encryptedBytes);
	}
	
	public static string decrypt(string Input, string key = DefineString.JSON_KEY) {
		var aes = new RijndaelManaged();
		aes.KeySize = 256;
		aes.BlockSize = 128;
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		aes.Key = Encoding.UTF8.GetBytes(key);
		aes.IV = new byte[16];
		var decrypt = aes.CreateDecryptor();
		byte[] decryptedBytes = null;
		using ( var ms = new MemoryStream() ) {
			using ( var cs = new CryptoStream(ms, decrypt, CryptoStreamMode.Write) ) {
				byte[] xXml = Convert.FromBase64String(Input);
				cs.Write(xXml, 0, xXml.Length);
			}
			decryptedBytes = ms.ToArray();
		}
		return Encoding.UTF8.GetString(decryptedBytes);
	}
}
