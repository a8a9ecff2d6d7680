using System.Collections.Generic;
using UnityEngine;

// Packs an atlas and its overlay into one texture and maps each sprite's rect (a fraction of its own texture) into it.
internal sealed class AtlasPackerService
{
	internal Texture2D texture;
	internal readonly Dictionary<string, Rect> rects = new Dictionary<string, Rect>();

	public void Pack(Texture2D atlasTexture, IDictionary<string, Rect> atlasRects, Texture2D overlayTexture, IDictionary<string, Rect> overlayRects)
	{
		// A 1x1 start texture; PackTextures resizes it to hold both inputs.
		texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		// Padding is 2 pixels. The returned UV rects keep the input order: places[0] is the atlas
		// and places[1] the overlay.
		Rect[] places = texture.PackTextures(new[] { atlasTexture, overlayTexture }, 2);
		rects.Clear();
		Place(atlasRects, places[0]);
		Place(overlayRects, places[1]);
	}

	void Place(IDictionary<string, Rect> sprites, Rect place)
	{
		foreach (KeyValuePair<string, Rect> sprite in sprites)
		{
			Rect r = sprite.Value;
			// Scales the sprite's fraction into its texture's place: with the overlay at x 0.5,
			// width 0.5, a sprite at x 0.2, width 0.4 lands at x 0.6, width 0.2.
			rects[sprite.Key] = new Rect(place.x + r.x * place.width, place.y + r.y * place.height, r.width * place.width, r.height * place.height);
		}
	}
}
