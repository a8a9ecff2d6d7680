/*
 * Loads and saves thumbnails for garage slots. RequestThumbnail asks the slot tracker whether a
 * slot is pending and, if not, loads the stored texture under a key built from the user name hash
 * and the slot id, then passes it to the ready callback. When the tracker reports a slot change, a
 * new thumbnail is rendered and handed to the callback at once. It is then uploaded, and a slot
 * request fetches a hash that is sent in a save request with the slot version. SetThumbnailCreator
 * and SetReadyCallback must be called before either path runs, since both use those fields.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Mothership;
using Mothership.Garage.Thumbnail;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Utility;

internal sealed class GarageThumbnailLoader : IWaitForFrameworkDestruction, IDependenciesInjectedListener
{
	private System.Action<UniqueSlotIdentifier, Texture2D> onThumbnailReady;
	/// <summary>
	/// Shared by all instances and cleared at the start of each BuildCacheKey call.
	/// </summary>
	private static StringBuilder keyBuilder = new StringBuilder();
	private ThumbnailCreator thumbnailCreator;
	private NotifierService storage;
	private SlotTracker tracker;
	private IServiceRequestFactory requestFactory;

	[Inject]
	internal SlotTracker Tracker
	{
		private get
		{
			return tracker;
		}
		set
		{
			tracker = value;
		}
	}

	[Inject]
	internal IServiceRequestFactory RequestFactory
	{
		private get
		{
			return requestFactory;
		}
		set
		{
			requestFactory = value;
		}
	}

	void IDependenciesInjectedListener.OnDependenciesInjected()
	{
		Tracker.AddSlotChangedListener(RenderThumbnail);
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		Tracker.RemoveSlotChangedListener(RenderThumbnail);
	}

	[Inject]
	internal NotifierService Storage
	{
		private get
		{
			return storage;
		}
		set
		{
			storage = value;
		}
	}

	/// <summary>
	/// The key is a fixed prefix, then the first four bytes of the SHA-1 of the current user name
	/// written as decimals with no separators, then an underscore, the slot name and a fixed
	/// suffix. For example, bytes 12, 0, 255, 7 add "1202557".
	/// </summary>
	public static string BuildCacheKey(string slotName)
	{
		HashAlgorithm hashAlgorithm = new SHA1CryptoServiceProvider();
		byte[] hash = hashAlgorithm.ComputeHash(Encoding.UTF8.GetBytes(Authentication.User.Instance().Username));
		// Clear releases the hash algorithm's resources once the digest is taken.
		hashAlgorithm.Clear();
		keyBuilder.Length = 0;
		keyBuilder.Append(StringLookup.Get(-1237773565));
		for (int i = 0; i < 4; i++)
		{
			keyBuilder.Append(hash[i]);
		}
		return keyBuilder.Append('_').Append(slotName).Append(StringLookup.Get(-1237773519))
			.ToString();
	}

	public void SetThumbnailCreator(ThumbnailCreator creator)
	{
		thumbnailCreator = creator;
	}

	public void SetReadyCallback(System.Action<UniqueSlotIdentifier, Texture2D> callback)
	{
		onThumbnailReady = callback;
	}

	public void RequestThumbnail(UniqueSlotIdentifier slotId)
	{
		Tracker.QuerySlotStatus(slotId, OnSlotStatus);
	}

	private void OnSlotStatus(UniqueSlotIdentifier slotId, bool isPending)
	{
		// A pending slot gets no load and therefore no callback.
		if (!isPending)
		{
			Storage.LoadThumbnail(BuildCacheKey(slotId.ToString()), delegate(Texture2D texture)
			{
				OnThumbnailLoaded(slotId, texture);
			}, ThumbnailType.Garage);
		}
	}

	private void OnThumbnailLoaded(UniqueSlotIdentifier slotId, Texture2D texture)
	{
		onThumbnailReady(slotId, texture);
	}

	private void RenderThumbnail(UniqueSlotIdentifier slotId, uint version, uint size)
	{
		// The texture is allocated before rendering starts and captured by the completion
		// delegate, which saves it once the render task finishes.
		Texture2D thumbnail = thumbnailCreator.AllocateNewThumbnail();
		TaskRunner.Instance.Run(thumbnailCreator.RenderGarageThumbnail(true, delegate
		{
			SaveThumbnail(slotId, version, size, thumbnail);
		}));
	}

	private void SaveThumbnail(UniqueSlotIdentifier slotId, uint version, uint size, Texture2D texture)
	{
		ThumbnailData thumbnailData = new ThumbnailData();
		thumbnailData.Type = ThumbnailType.Garage;
		thumbnailData.UploadFilename = BuildCacheKey(slotId.ToString());
		thumbnailData.Texture = texture;
		// The caller gets the new texture before any upload or save request is sent.
		onThumbnailReady(slotId, thumbnailData.Texture);
		RequestFactory.Create<ThumbnailRequest, ThumbnailData>(thumbnailData).Execute();
		SlotRequestData slotRequestData = new SlotRequestData();
		slotRequestData.SlotId = slotId;
		slotRequestData.Size = size;
		SlotRequest2 hashRequest = RequestFactory.Create<SlotRequest2, SlotRequestData>(slotRequestData);
		// The failure handler is empty, so no save request follows a failed hash request.
		hashRequest.SetAnswer(new ServiceAnswer<uint>(delegate(uint hash)
		{
			SendSaveRequest(slotId, version, hash);
		}, delegate
		{
		}));
		hashRequest.Execute();
	}

	private void SendSaveRequest(UniqueSlotIdentifier slotId, uint version, uint hash)
	{
		SaveRequest saveRequest = RequestFactory.Create<SaveRequest, SaveData>(new SaveData(slotId, version, hash));
		saveRequest.SetAnswer(new ServiceAnswer(delegate
		{
		}));
		saveRequest.Execute();
	}
}
