using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

// Loads the custom avatar images of players (or clans) from the server, once per name.
internal interface IAvatarLoader
{
	void RequestAvatarImage(string name, Action<Texture2D> onLoaded, Action<Texture2D> onFailed, bool isClan);
}

/// <summary>
/// Textures are cached by kind and name, so a player and a clan with the same name don't share one.
/// </summary>
internal sealed class AvatarLoader : IAvatarLoader
{
	readonly Dictionary<string, Texture2D> loaded = new Dictionary<string, Texture2D>();

	[Inject] internal FriendRequestFactory RequestFactory { private get; set; }

	// A failed load hands over the texture the slot had to fall back on: none.
	public void RequestAvatarImage(string name, Action<Texture2D> onLoaded, Action<Texture2D> onFailed, bool isClan)
	{
		// Example: clan "Foo" gives the key clan:Foo, and player "Foo" gives player:Foo.
		string key = (isClan ? "clan:" : "player:") + name;
		Texture2D texture;
		// A cached texture is handed over at once, before this method returns.
		if (loaded.TryGetValue(key, out texture))
		{
			onLoaded(texture);
			return;
		}
		// Two calls for a name before the first answer both go to the server, and the later
		// texture replaces the earlier one in the cache.
		AvatarImageRequest request = RequestFactory.Create<AvatarImageRequest, string>(name);
		request.isClan = isClan;
		request.SetAnswer(new ServiceAnswer<byte[]>(delegate(byte[] image)
		{
			// The 1×1 size is a placeholder; LoadImage resizes the texture to the image.
			texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
			if (!texture.LoadImage(image))
			{
				// Bytes that can't be decoded are not cached, so the next request asks the server
				// again.
				onFailed(null);
				return;
			}
			loaded[key] = texture;
			onLoaded(texture);
		}, behaviour => onFailed(null))).Execute();
	}
}

// A custom avatar image (parameter 2 of the answer) of the player or clan named in parameter 1 (parameter 2 tells which).
internal sealed class AvatarImageRequest : SocialRequest<string, byte[]>
{
	public bool isClan;

	public AvatarImageRequest() : base(172) { }

	protected override OperationRequest CreateOperationRequest()
	{
		OperationRequest request = base.CreateOperationRequest();
		// Added to the request the base builds.
		request.Parameters[2] = isClan;
		return request;
	}

	protected override byte[] ParseResponse(OperationResponse response)
	{
		return (byte[])response.Parameters[2];
	}
}

// The preset avatars a player can pick from, as textures shipped with the game (Resources/Avatars/0, 1, ...).
internal interface IAvatarService
{
	PresetAvatarMap GetMaps();
}

internal sealed class AvatarService : IAvatarService
{
	PresetAvatarMap maps;

	/// <summary>
	/// Loaded once, on first use, from Avatars/0 upward until the first index with no texture. A
	/// gap ends the list: with Avatars/2 missing, Avatars/3 is never loaded.
	/// </summary>
	public PresetAvatarMap GetMaps()
	{
		if (maps == null)
		{
			List<PresetAvatarMap.Entry> entries = new List<PresetAvatarMap.Entry>();
			for (Texture2D texture; (texture = (Texture2D)Resources.Load("Avatars/" + entries.Count)) != null; )
				entries.Add(new PresetAvatarMap.Entry(texture));
			maps = new PresetAvatarMap(entries.ToArray());
		}
		return maps;
	}
}

internal sealed class PresetAvatarMap
{
	public readonly Entry[] AllEntries;

	public PresetAvatarMap(Entry[] allEntries)
	{
		AllEntries = allEntries;
	}

	/// <summary>
	/// Throws IndexOutOfRangeException for an index outside the loaded avatars.
	/// </summary>
	public Texture2D GetTexture(int index)
	{
		return AllEntries[index].Texture;
	}

	internal sealed class Entry
	{
		public readonly Texture2D Texture;

		public Entry(Texture2D texture)
		{
			Texture = texture;
		}
	}
}
