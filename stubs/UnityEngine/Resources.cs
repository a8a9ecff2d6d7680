// Stand-in for UnityEngine's Resources and TextAsset: loads files from the Resources folder beside the program (copied there from src/Resources),
// and the prefabs the host keeps by resource path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; }
		public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }
		internal TextAsset(byte[] bytes) { this.bytes = bytes; }
	}
	public static class Resources
	{
		// Host side: prefabs by resource path, which Load gives as Unity gives a prefab kept in a Resources folder.
		public static readonly Dictionary<string, GameObject> HostPrefabs = new Dictionary<string, GameObject>();
		public static Object Load(string path)
		{
			if (HostPrefabs.TryGetValue(path, out GameObject prefab)) return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('/', Path.DirectorySeparatorChar));
			foreach (string ext in new[] { ".txt", ".json", ".xml", ".bytes", ".png", ".jpg" })
				if (File.Exists(file + ext))
				{
					byte[] data = File.ReadAllBytes(file + ext);
					Object asset = ext == ".png" || ext == ".jpg" ? (Object)Texture2D.Decode(data) : new TextAsset(data);
					asset.name = Path.GetFileName(path);
					return asset;
				}
			return null;
		}
	}
}
