using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encryption of the web API's "params" form field: AES in CBC mode with PKCS7 padding, the key
/// taken as the UTF-8 bytes of the key string and the IV as the first block (16 bytes) of the
/// UTF-8 bytes of the IV string; the cipher text is sent as base64.
/// </summary>
public class AESCipher
{
	byte[] _key;
	byte[] _iv;

	public AESCipher(string key, string iv)
	{
		_key = Encoding.UTF8.GetBytes(key);

		byte[] ivBytes = Encoding.UTF8.GetBytes(iv);
		_iv = new byte[16];
		Array.Copy(ivBytes, _iv, Math.Min(ivBytes.Length, _iv.Length));
	}

	public string Encrypt(string plainText)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			aes.Key = _key;
			aes.IV = _iv;

			using (ICryptoTransform encryptor = aes.CreateEncryptor())
			{
				byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
				byte[] cipherBytes = encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
				return Convert.ToBase64String(cipherBytes);
			}
		}
	}
}
