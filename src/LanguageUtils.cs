public static class LanguageUtils
{
	/// <summary>
	/// Seconds as m:ss, so 90 gives 1:30.
	/// </summary>
	public static string ToFullStringTime(int seconds)
	{
		return string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
	}

	/// <summary>
	/// Fills format with countText as {0} and the word of unitKey as {1}. The text table holds a
	/// unit as "singular|plural", and a count of 1 takes the singular.
	/// </summary>
	public static string GetUnits(int count, string countText, string unitKey, string format)
	{
		var words = Localization.Get(unitKey).Split('|');
		var word = count == 1 ? words[0] : words[words.Length - 1];
		return string.Format(format, countText, word);
	}
}
