using System.Security.Cryptography;

/// <summary>
/// RSA decryption with a private key given as parameters; Index uses it for the keys of the key
/// exchange (false = PKCS#1 v1.5 padding, true = OAEP).
/// </summary>
public class RSAHelper {
	public static byte[] RSADecrypt(byte[] DataToDecrypt, RSAParameters RSAKeyInfo, bool DoOAEPPadding) {
		using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider()) {
			rsa.ImportParameters(RSAKeyInfo);
			return rsa.Decrypt(DataToDecrypt, DoOAEPPadding);
		}
	}
}
