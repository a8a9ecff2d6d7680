using System;
using System.Security.Cryptography;
using System.Text;

// Text helpers: hashes, and the encryption of texts the game stores on the machine (the remembered user name): AES with the
// game's key, the IV in front, base64.
internal static class StringUtil
{
	/// <summary>
	/// The SHA-256 of a fixed text gives a 32-byte AES-256 key that is the same on every run, so
	/// Decrypt can read what an earlier run stored.
	/// </summary>
	static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes("robots-client credentials"));

	// The MD5 of the text's UTF-8 bytes, in hexadecimal.
	public static string CalculateMD5Hash(string text)
	{
		StringBuilder hash = new StringBuilder();
		foreach (byte b in MD5.HashData(Encoding.UTF8.GetBytes(text)))
			hash.Append(b.ToString("X2"));
		return hash.ToString();
	}

	public static string Encrypt(string text)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = Key;
			// Each Aes instance gets its own random IV, so the same text encrypts differently each
			// time; the IV goes first so Decrypt can find it.
			byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
			byte[] stored = new byte[aes.IV.Length + cipher.Length];
			aes.IV.CopyTo(stored, 0);
			cipher.CopyTo(stored, aes.IV.Length);
			return Convert.ToBase64String(stored);
		}
	}

	// An empty text (nothing stored) stays empty.
	public static string Decrypt(string stored)
	{
		if (stored.Length == 0)
			return stored;
		byte[] data = Convert.FromBase64String(stored);
		using (Aes aes = Aes.Create())
		{
			aes.Key = Key;
			// The first 16 bytes (one AES block) are the IV and the rest is the cipher; stored
			// data shorter than 16 bytes throws.
			return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
		}
	}
}
