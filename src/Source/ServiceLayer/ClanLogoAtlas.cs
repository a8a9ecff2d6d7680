using Svelto.DataStructures;
using UnityEngine;

// The clan logos packed into one texture, with each clan's place in it.
internal sealed class ClanLogoAtlas
{
	public readonly Texture2D Atlas;
	/// <summary>
	/// Keys are the clan keys given to the packer, and they match ignoring case.
	/// </summary>
	public readonly ReadOnlyDictionary<string, Rect> Rects;

	public ClanLogoAtlas(Texture2D atlas, ReadOnlyDictionary<string, Rect> rects)
	{
		Atlas = atlas;
		Rects = rects;
	}
}
