/*
 * A lookup either answers from the cache at once or, on a miss, builds a request whose answer
 * decodes the bytes and calls back later.
 */
using System;
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Mothership.Garage.Thumbnail;
using UnityEngine;

// Thumbnails by file name: downloaded from the server once, then kept.
internal sealed class NotifierService
{
	private readonly Dictionary<string, Texture2D> _loaded = new Dictionary<string, Texture2D>();

	[Inject]
	internal IServiceRequestFactory RequestFactory { private get; set; }

	public void LoadThumbnail(string filename, Action<Texture2D> onLoaded, ThumbnailType type)
	{
		Texture2D texture;
		if (_loaded.TryGetValue(filename, out texture))
		{
			onLoaded(texture);
			return;
		}
		RequestFactory.Create<LoadThumbnailRequest, ThumbnailData>(new ThumbnailData { UploadFilename = filename, Type = type }).SetAnswer(new ServiceAnswer<byte[]>(delegate(byte[] jpg)
		{
			texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
			// A failed decode stores nothing and calls nothing back, so the next call for that
			// name asks the server again.
			if (texture.LoadImage(jpg))
				onLoaded(_loaded[filename] = texture);
		}, ErrorDialogueService.ShowServiceError)).Execute();
	}
}
