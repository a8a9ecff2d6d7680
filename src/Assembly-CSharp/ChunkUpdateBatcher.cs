/*
 * Collects pixel damage, destroy and texture entries for each chunk object and applies them in
 * batches during the late tick. QueueChunkUpdate and QueueTextureUpdate append entries to a
 * per-object queue and mark it dirty. GetChunkPixelDataEntry finds or creates that queue, keyed by
 * the GameObject instance ID. LateTick walks the queues and passes each dirty one to
 * FlushIntoTexture, which feeds the lists to the chunk's ChunkMeshUpdater and then empties them.
 */
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.Ticker;
using UnityEngine;

internal sealed class ChunkUpdateBatcher : ILateTickable, ITickableBase
{
	public void LateTick(float dt)
	{
		foreach (KeyValuePair<int, ChunkUpdateBatcher.ChunkUpdateQueue> keyValuePair in this._pixelDataLookup)
		{
			ChunkUpdateBatcher.ChunkUpdateQueue value = keyValuePair.Value;
			// Clean queues are skipped, so a chunk with no new entries gets no texture update this
			// frame.
			if (value.isDirty)
			{
				this.FlushIntoTexture(value);
				// Reset only after the flush; entries queued later set the flag again.
				value.isDirty = false;
			}
		}
	}

	public void QueueChunkUpdate(ChunkDamageEvent pixelData)
	{
		ChunkUpdateBatcher.ChunkUpdateQueue pixelDataEntry = this.GetChunkPixelDataEntry(pixelData.chunkMeshUpdater.gameObject);
		pixelDataEntry.destroyEvents.AddRange(pixelData.destroyedPixelInfo);
		pixelDataEntry.damageEvents.AddRange(pixelData.damagedPixelInfo);
		pixelDataEntry.isDirty = true;
	}

	public void QueueTextureUpdate(GameObject chunkOwner, FasterList<ChunkDamageEntry> texturePixels, FasterList<ChunkDamageEntry> damagedPixels)
	{
		ChunkUpdateBatcher.ChunkUpdateQueue pixelDataEntry = this.GetChunkPixelDataEntry(chunkOwner);
		pixelDataEntry.textureEvents.AddRange(texturePixels);
		pixelDataEntry.damageEvents.AddRange(damagedPixels);
		pixelDataEntry.isDirty = true;
	}

	private ChunkUpdateBatcher.ChunkUpdateQueue GetChunkPixelDataEntry(GameObject chunkOwner)
	{
		ChunkUpdateBatcher.ChunkUpdateQueue pixelDataEntry;
		// Keying by instance ID gives one queue per object, so both queue methods share the same
		// lists for a chunk.
		if (!this._pixelDataLookup.TryGetValue(chunkOwner.GetInstanceID(), out pixelDataEntry))
		{
			ChunkUpdateBatcher.ChunkUpdateQueue pixelDataEntry2 = new ChunkUpdateBatcher.ChunkUpdateQueue(chunkOwner);
			this._pixelDataLookup[chunkOwner.GetInstanceID()] = pixelDataEntry2;
			pixelDataEntry = pixelDataEntry2;
		}
		return pixelDataEntry;
	}

	private void FlushIntoTexture(ChunkUpdateBatcher.ChunkUpdateQueue pixelDataEntry)
	{
		FasterList<ChunkDamageEntry> destroyEvents = pixelDataEntry.destroyEvents;
		FasterList<ChunkDamageEntry> damageEvents = pixelDataEntry.damageEvents;
		FasterList<ChunkDamageEntry> textureEvents = pixelDataEntry.textureEvents;
		ChunkMeshUpdater chunkMeshUpdater = pixelDataEntry.meshUpdater;
		// Texture entries feed both updates. A frame with only texture entries therefore makes
		// both calls, while one with only destroy entries skips the damage call.
		if (damageEvents.Count > 0 || textureEvents.Count > 0)
		{
			// meshUpdater is looked up once when the queue is created. If the object had no
			// ChunkMeshUpdater then, both calls are skipped but the lists are still cleared below,
			// so the entries are discarded.
			if (chunkMeshUpdater != null)
			{
				chunkMeshUpdater.UpdateDamageTexture(damageEvents, textureEvents);
			}
		}
		if (destroyEvents.Count > 0 || textureEvents.Count > 0)
		{
			if (chunkMeshUpdater != null)
			{
				chunkMeshUpdater.UpdateDestroyTexture(destroyEvents, textureEvents);
			}
		}
		// Clearing only after both calls keeps textureEvents available to the second update; the
		// lists are then reused for the next batch.
		destroyEvents.Clear();
		textureEvents.Clear();
		damageEvents.Clear();
	}

	private Dictionary<int, ChunkUpdateBatcher.ChunkUpdateQueue> _pixelDataLookup = new Dictionary<int, ChunkUpdateBatcher.ChunkUpdateQueue>();

	private sealed class ChunkUpdateQueue
	{
		public ChunkUpdateQueue(GameObject go)
		{
			this.destroyEvents = new FasterList<ChunkDamageEntry>();
			this.damageEvents = new FasterList<ChunkDamageEntry>();
			this.textureEvents = new FasterList<ChunkDamageEntry>();
			this.meshUpdater = go.GetComponent<ChunkMeshUpdater>();
			this.isDirty = false;
		}

		public bool isDirty;

		public ChunkMeshUpdater meshUpdater;

		public FasterList<ChunkDamageEntry> destroyEvents;

		public FasterList<ChunkDamageEntry> textureEvents;

		public FasterList<ChunkDamageEntry> damageEvents;
	}
}
