/*
 * Packs keyed textures into one atlas and gives each key its rectangle within it.
 */
using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using UnityEngine;

internal static class TextureAtlasPacker
{
	// Packs the textures into one atlas and answers the place of each, by its key.
	public static void Pack(Dictionary<string, Texture2D> textures, out Texture2D atlas, out ReadOnlyDictionary<string, Rect> rects)
	{
		string[] keys = new string[textures.Count];
		Texture2D[] list = new Texture2D[textures.Count];
		// A dictionary's keys and values enumerate in matching order, so index i pairs a key with
		// its texture, and PackTextures returns its rects in input order.
		textures.Keys.CopyTo(keys, 0);
		textures.Values.CopyTo(list, 0);
		atlas = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		// Leaves 2 pixels of padding between packed textures.
		Rect[] packed = atlas.PackTextures(list, 2);
		Dictionary<string, Rect> places = new Dictionary<string, Rect>(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < keys.Length; i++)
			places[keys[i]] = packed[i];
		rects = new ReadOnlyDictionary<string, Rect>(places);
	}
}
