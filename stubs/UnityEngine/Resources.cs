// Stand-in for UnityEngine's Resources and TextAsset: loads files from the Resources folder beside the program (copied there from src/Resources).
using System;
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
		public static Object Load(string path)
		{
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
