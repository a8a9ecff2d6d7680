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
		// Lays the textures side by side into this one and answers where each landed, in fractions of the atlas.
		public Rect[] PackTextures(Texture2D[] textures, int padding)
		{
			int w = padding, h = 1;
			foreach (Texture2D t in textures) { w += t.width + padding; h = System.Math.Max(h, t.height + 2 * padding); }
			var atlas = new Image<Rgba32>(w, h);
			var rects = new Rect[textures.Length];
			int x = padding;
			for (int i = 0; i < textures.Length; i++)
			{
				Texture2D t = textures[i];
				for (int px = 0; px < t.width; px++)
					for (int py = 0; py < t.height; py++) atlas[x + px, padding + py] = t.image[px, py];
				rects[i] = new Rect((float)x / w, (float)padding / h, (float)t.width / w, (float)t.height / h);
				x += t.width + padding;
			}
			image = atlas;
			width = w;
			height = h;
			return rects;
		}
		// Pixels row by row from the bottom row up, as Unity orders them.
		public Color[] GetPixels()
		{
			var pixels = new Color[width * height];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Rgba32 p = image[x, height - 1 - y];
					pixels[y * width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
				}
			return pixels;
		}
		public void SetPixels(Color[] pixels)
		{
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					image[x, height - 1 - y] = new Rgba32(c.r, c.g, c.b, c.a);
				}
		}
		// A new size with undefined pixels, to be set with SetPixels.
		public bool Resize(int width, int height)
		{
			image = new Image<Rgba32>(width, height);
			this.width = width;
			this.height = height;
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
