using System;
using System.Security.Cryptography;
using System.Text;

public static class Encryption
{
	/// <summary>
	/// The SHA-1 of the UTF-8 text, in Base64.
	/// </summary>
	public static string Sha1ToBase64(string text)
	{
		return Convert.ToBase64String(SHA1.HashData(Encoding.UTF8.GetBytes(text)));
	}
}
