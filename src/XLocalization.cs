using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's string table, Resources/Localization.txt, one key=text a line.
/// </summary>
public static class XLocalization {

	static Dictionary<string, string> texts;

	/// <summary>
	/// The text of the key, or the key itself where the table has none.
	/// </summary>
	public static string Get(string key)
	{
		if (texts == null) {
			texts = new Dictionary<string, string> ();
			TextAsset table = Resources.Load<TextAsset> ("Localization");
			if (table)
				foreach (string line in table.text.Split ('\n')) {
					int eq = line.IndexOf ('=');
					if (eq > 0)
						texts [line.Substring (0, eq).Trim ()] = line.Substring (eq + 1).Trim ();
				}
		}
		string text;
		return texts.TryGetValue (key, out text) ? text : key;
	}
}
