/*
 * Contract that holds two textures, an atlas and an icon texture, each paired with a map from
 * string names to rectangles. It also registers and unregisters lobby player list views.
 */
using System.Collections.Generic;
using UnityEngine;

internal interface IAtlasProvider
{
    Texture2D GetAtlasTexture();

    IDictionary<string, Rect> GetAtlasRects();

    Texture2D GetIconTexture();

    IDictionary<string, Rect> GetIconRects();

    void AddPlayerListView(LobbyPlayerListView playerListView);

    void RemovePlayerListView(LobbyPlayerListView playerListView);

    /// <summary>
    /// Replaces all four atlas values in one call, pairing each texture with its own
    /// name-to-rectangle map.
    /// </summary>
    void SetAtlases(Texture2D atlasTexture, IDictionary<string, Rect> atlasRects, Texture2D iconTexture, IDictionary<string, Rect> iconRects);
}
