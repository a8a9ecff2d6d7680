// Stand-in for UnityEngine's Texture, Texture2D and TextureFormat: RGBA pixels in memory, decoded and encoded through ImageSharp.
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }
	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}
	public class Texture2D : Texture
	{
		Image<Rgba32> image;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			image = new Image<Rgba32>(width, height);
			this.width = width;
			this.height = height;
		}
		internal static Texture2D Decode(byte[] data)
		{
			var t = new Texture2D(2, 2, TextureFormat.ARGB32, false);
			return t.LoadImage(data) ? t : null;
		}
		public bool LoadImage(byte[] data)
		{
			try { image = Image.Load<Rgba32>(data); }
			catch (UnknownImageFormatException) { return false; }
			catch (InvalidImageContentException) { return false; }
			width = image.Width;
			height = image.Height;
			return true;
		}
		public byte[] EncodeToJPG()
		{
			using (var stream = new MemoryStream())
			{
				image.SaveAsJpeg(stream, new JpegEncoder { Quality = 75 });
				return stream.ToArray();
			}
		}
	}
}
