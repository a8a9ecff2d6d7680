using System.Security.Cryptography;
using System.Text;

internal static class StringUtil
{
	// The MD5 of the text's UTF-8 bytes, in hexadecimal.
	public static string CalculateMD5Hash(string text)
	{
		StringBuilder hash = new StringBuilder();
		foreach (byte b in MD5.HashData(Encoding.UTF8.GetBytes(text)))
			hash.Append(b.ToString("X2"));
		return hash.ToString();
	}
}
