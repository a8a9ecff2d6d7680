using System;
using UnityEngine;

// Scales a texture in place to a new size, each new pixel blended from the four old pixels around it.
internal static class TextureScale
{
	public static void Bilinear(Texture2D texture, int width, int height)
	{
		// GetPixels needs a readable texture, and the old pixels must be read before Resize drops
		// them.
		Color[] source = texture.GetPixels();
		int oldWidth = texture.width, oldHeight = texture.height;
		// The steps map the first and last new pixels onto the first and last old ones. For
		// example, 4 to 7 wide gives (4-1)/(7-1) = 0.5. A size of 1 samples only pixel 0.
		float stepX = width > 1 ? (oldWidth - 1f) / (width - 1) : 0f, stepY = height > 1 ? (oldHeight - 1f) / (height - 1) : 0f;
		Color[] scaled = new Color[width * height];
		for (int y = 0; y < height; y++)
		{
			// y1 is clamped so the last row blends with itself instead of reading past the image;
			// x1 is clamped the same way.
			int y0 = (int)(y * stepY), y1 = Math.Min(y0 + 1, oldHeight - 1);
			float ty = y * stepY - y0;
			for (int x = 0; x < width; x++)
			{
				int x0 = (int)(x * stepX), x1 = Math.Min(x0 + 1, oldWidth - 1);
				float tx = x * stepX - x0;
				Color bottom = Color.Lerp(source[y0 * oldWidth + x0], source[y0 * oldWidth + x1], tx);
				Color top = Color.Lerp(source[y1 * oldWidth + x0], source[y1 * oldWidth + x1], tx);
				scaled[y * width + x] = Color.Lerp(bottom, top, ty);
			}
		}
		texture.Resize(width, height);
		texture.SetPixels(scaled);
	}
}
