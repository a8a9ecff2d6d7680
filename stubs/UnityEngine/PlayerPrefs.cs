// Stand-in for UnityEngine's PlayerPrefs: preferences kept in memory for the run (EngineHost.Reset clears them).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		// Memory is the store: there is nothing further to write.
		public static void Save() { }
	}
}
