using System;
using System.Collections.Generic;
using UnityEngine;

// The game's texts that code refers to by number; they ship in Resources/StringLookup.txt as "id<TAB>text" lines.
internal static class StringLookup
{
	private static Dictionary<int, string> _strings;

	public static string Get(int id)
	{
		if (_strings == null)
		{
			_strings = new Dictionary<int, string>();
			TextAsset table = (TextAsset)Resources.Load("StringLookup");
			// Lines without a tab, or starting with one, are skipped. A non-numeric id throws
			// FormatException. A later duplicate id wins.
			foreach (string line in table.text.Split('\n'))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0)
					_strings[int.Parse(line.Substring(0, tab))] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
			}
		}
		// An unknown id throws KeyNotFoundException.
		return _strings[id];
	}
}
