using System.Collections.Generic;
using UnityEngine;

// The GUI's atlases (sprites and icons, each a texture and the rects of its images) and the lobby player lists drawn from them.
internal sealed class AtlasProvider : IAtlasProvider
{
	Texture2D atlasTexture;
	IDictionary<string, Rect> atlasRects;
	Texture2D iconTexture;
	IDictionary<string, Rect> iconRects;
	/// <summary>
	/// Views are kept by reference. Adding one twice keeps two entries, and removing one not in the
	/// list does nothing.
	/// </summary>
	internal readonly List<LobbyPlayerListView> playerListViews = new List<LobbyPlayerListView>();

	public Texture2D GetAtlasTexture() { return atlasTexture; }

	public IDictionary<string, Rect> GetAtlasRects() { return atlasRects; }

	public Texture2D GetIconTexture() { return iconTexture; }

	public IDictionary<string, Rect> GetIconRects() { return iconRects; }

	public void AddPlayerListView(LobbyPlayerListView playerListView) { playerListViews.Add(playerListView); }

	public void RemovePlayerListView(LobbyPlayerListView playerListView) { playerListViews.Remove(playerListView); }

	/// <summary>
	/// Until this is called, every getter returns null.
	/// </summary>
	public void SetAtlases(Texture2D atlasTexture, IDictionary<string, Rect> atlasRects, Texture2D iconTexture, IDictionary<string, Rect> iconRects)
	{
		this.atlasTexture = atlasTexture;
		this.atlasRects = atlasRects;
		this.iconTexture = iconTexture;
		this.iconRects = iconRects;
	}
}
