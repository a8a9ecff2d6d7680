using System.Collections.Generic;
using UnityEngine;

// The localised texts of the game, by key, from Resources/StringTable ("key<tab>text" a line); a key with no text reads as itself.
internal class StringTableBase<T> where T : StringTableBase<T>, new()
{
	static T instance;
	readonly Dictionary<string, string> texts = new Dictionary<string, string>();

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new T();
				foreach (string line in ((TextAsset)Resources.Load("StringTable")).text.Split('\n'))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0)
						instance.texts[line.Substring(0, tab)] = line.Substring(tab + 1).TrimEnd('\r');
				}
			}
			return instance;
		}
	}

	public string GetString(string key)
	{
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}

	// The text of key with token replaced by value.
	public string GetReplaceString(string key, string token, string value)
	{
		return GetString(key).Replace(token, value);
	}
}

internal sealed class StringTable : StringTableBase<StringTable>
{
}
