// Stand-in for the UI kit's (NGUI's) text lookup: only Get, reading the game's text table
// Resources/Localization.txt beside the program, one key=value a line, \n in a value for a line break.
using System;
using System.Collections.Generic;
using System.IO;

public static class Localization
{
	static readonly Dictionary<string, string> table = Load();

	static Dictionary<string, string> Load()
	{
		var result = new Dictionary<string, string>();
		foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt")))
		{
			var separator = line.IndexOf('=');
			if (separator > 0)
				result[line.Substring(0, separator)] = line.Substring(separator + 1).Replace("\\n", "\n");
		}
		return result;
	}

	/// <summary>The text of key, or the key itself when the table does not hold it.</summary>
	public static string Get(string key)
	{
		string value;
		return table.TryGetValue(key, out value) ? value : key;
	}
}
