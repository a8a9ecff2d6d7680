// Stand-in for NGUI's Localization: texts by key from the "Localization" resource (lines "KEY,text"); a key without a text is shown as it is.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string> texts;
	public static string Get(string key)
	{
		if (texts == null)
		{
			texts = new Dictionary<string, string>();
			var asset = Resources.Load("Localization") as TextAsset;
			if (asset != null)
				foreach (string line in asset.text.Split('\n'))
				{
					int comma = line.IndexOf(',');
					if (comma > 0) texts[line.Substring(0, comma)] = line.Substring(comma + 1).TrimEnd('\r');
				}
		}
		string text;
		return key != null && texts.TryGetValue(key, out text) ? text : key;
	}
}
