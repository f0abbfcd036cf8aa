// Stand-in for NGUI's Localization: texts by key in the chosen language, read from Resources/Localization.txt
// beside the running program (lines "KEY,English,Traditional Chinese"; the first line names the languages).
using System;
using System.Collections.Generic;
using System.IO;

public static class Localization
{
	static string current;
	static Dictionary<string, string> texts = new Dictionary<string, string>();

	/// <summary>The language whose column Get reads ("English" or "Traditional Chinese"); setting it loads that column.</summary>
	public static string language
	{
		get { return current; }
		set
		{
			string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt"));
			int column = Array.IndexOf(lines[0].Split(','), value);
			if (column < 1) throw new ArgumentException("Localization has no language " + value);
			var loaded = new Dictionary<string, string>();
			for (int i = 1; i < lines.Length; i++)
			{
				string[] cells = lines[i].Split(',');
				if (cells.Length > column) loaded[cells[0]] = cells[column];
			}
			texts = loaded;
			current = value;
		}
	}

	/// <summary>The text for key in the current language; a missing key gives the key.</summary>
	public static string Get(string key)
	{
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
