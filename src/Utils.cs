using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

public static class Utils
{
	/// <summary>
	/// Writes each character above 127 as \uXXXX, the escaping of the level format.
	/// </summary>
	public static string EncodeNonAsciiCharacters(string value)
	{
		var result = new StringBuilder();
		foreach (var c in value)	{
			if (c > 127)
				result.Append("\\u").Append(((int)c).ToString("x4"));
			else
				result.Append(c);
		}
		return result.ToString();
	}

	/// <summary>
	/// Turns each \uXXXX written by EncodeNonAsciiCharacters back into its character.
	/// </summary>
	public static string DecodeEncodedNonAsciiCharacters(string value)
	{
		return Regex.Replace(value, @"\\u([0-9a-fA-F]{4})", m => ((char)int.Parse(m.Groups[1].Value, NumberStyles.HexNumber)).ToString());
	}

	public static void AppendLine(StringBuilder builder, string text)
	{
		builder.Append(text).Append('\n');
	}
}
