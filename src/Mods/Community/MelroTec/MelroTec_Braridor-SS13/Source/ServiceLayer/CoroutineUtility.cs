using System;
using System.Collections.Generic;
using UnityEngine;

// The client's configuration items, from Resources/config/client_config ("key=value" a line).
internal static class CoroutineUtility
{
	static Dictionary<string, string> items;

	public static bool ztd<T>(string key, out T value)
	{
		if (items == null)
		{
			items = new Dictionary<string, string>();
			foreach (string line in ((TextAsset)Resources.Load("config/client_config")).text.Split('\n'))
			{
				int equals = line.IndexOf('=');
				if (equals > 0)
					items[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
			}
		}
		string text;
		bool found = items.TryGetValue(key, out text);
		value = found ? (T)Convert.ChangeType(text, typeof(T)) : default(T);
		return found;
	}
}
