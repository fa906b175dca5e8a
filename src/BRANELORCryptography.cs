using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Names and picture addresses in the protocol's replies (the friends' nick_name and thumb_url, a
/// migration's old_name) arrive encrypted: AES-CBC under the SHA-256 of the settings' crypt_key,
/// the 16-byte IV first, in Base64. Decrypt gives the plain text back.
/// </summary>
public static class BRANELORCryptography
{
	public static string Decrypt(string value)
	{
		if (string.IsNullOrEmpty(value)) return value;
		byte[] data = Convert.FromBase64String(value);
		using (Aes aes = Aes.Create())
		{
			aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(DorroRixSettings.config.crypt_key));
			return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
		}
	}
}
