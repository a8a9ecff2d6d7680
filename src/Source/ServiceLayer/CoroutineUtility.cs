using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The client's configuration items, from Resources/config/client_config ("key=value" a line).
internal static class CoroutineUtility
{
	/// <summary>
	/// Null until the first read. Each Read replaces it whole.
	/// </summary>
	static Dictionary<string, string> items;

	// Reads the configuration, then calls onLoaded; onFailed (if any) hears that it is missing.
	public static IEnumerator Load(Action onLoaded, Action<string> onFailed)
	{
		TextAsset config = Resources.Load("config/client_config") as TextAsset;
		// Null when the asset is missing or is not a TextAsset, because of the as cast.
		if (config == null)
		{
			if (onFailed != null)
				onFailed("No client configuration");
			yield break;
		}
		Read(config);
		onLoaded();
	}

	static void Read(TextAsset config)
	{
		items = new Dictionary<string, string>();
		foreach (string line in config.text.Split('\n'))
		{
			int equals = line.IndexOf('=');
			// Lines without '=', or starting with it, are skipped. Only the first '=' splits, so
			// "a=b=c" gives a -> "b=c". A later duplicate key overwrites an earlier one.
			if (equals > 0)
				items[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
		}
	}

	public static bool TryGetItem<T>(string key, out T value)
	{
		// Reads on first use even if Load never ran. The configuration asset must exist by then.
		if (items == null)
			Read((TextAsset)Resources.Load("config/client_config"));
		string text;
		bool found = items.TryGetValue(key, out text);
		// Convert.ChangeType uses the current culture and throws when the text does not fit T, for
		// example "abc" as int.
		value = found ? (T)Convert.ChangeType(text, typeof(T)) : default(T);
		return found;
	}
}
