/*
 * Turns one shot's damage record into bytes with BinaryWriter and back with BinaryReader, so
 * Deserialize must read the fields in exactly the order Serialize writes them. Set fills every
 * field at once and keeps the caller's block list itself rather than a copy.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// A shot's damage to one target, as sent to the game server: where it was fired from, where and how it hit, the shooter,
// the weapon, the damaged cubes (type, cell, damage), the shot's number and its hit index.
internal sealed class ShotDamageData : SerializableData
{
	public Vector3 origin;
	public Vector3 hitPoint;
	public Vector3 offset;
	public Vector3 normal;
	public int shooterId;
	public ItemDescriptor item;
	public List<BlockData> blocks = new List<BlockData>();
	public int shotId;
	public int hitIndex;

	public void Set(Vector3 origin, Vector3 hitPoint, Vector3 offset, Vector3 normal, int shooterId, ItemDescriptor item, List<BlockData> blocks, int shotId, int hitIndex)
	{
		this.origin = origin;
		this.hitPoint = hitPoint;
		this.offset = offset;
		this.normal = normal;
		this.shooterId = shooterId;
		this.item = item;
		this.blocks = blocks;
		this.shotId = shotId;
		this.hitIndex = hitIndex;
	}

	public override byte[] Serialize()
	{
		using (MemoryStream stream = new MemoryStream())
		using (BinaryWriter writer = new BinaryWriter(stream))
		{
			// Four vectors, each written as three floats, form a fixed 48-byte header ahead of the
			// integers.
			foreach (Vector3 v in new[] { origin, hitPoint, offset, normal })
			{
				writer.Write(v.x);
				writer.Write(v.y);
				writer.Write(v.z);
			}
			writer.Write(shooterId);
			writer.Write((int)item.itemCategory);
			writer.Write((int)item.itemSize);
			writer.Write(shotId);
			writer.Write(hitIndex);
			// The count goes before the blocks so the reader knows how many block records to take;
			// each record is type id, three cell components, then damage.
			writer.Write(blocks.Count);
			foreach (BlockData block in blocks)
			{
				writer.Write(block.CubeTypeId);
				writer.Write(block.Cell.x);
				writer.Write(block.Cell.y);
				writer.Write(block.Cell.z);
				writer.Write(block.Damage);
			}
			return stream.ToArray();
		}
	}

	public override void Deserialize(byte[] data)
	{
		using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
		{
			Vector3[] v = new Vector3[4];
			for (int i = 0; i < 4; i++)
				v[i] = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
			origin = v[0];
			hitPoint = v[1];
			offset = v[2];
			normal = v[3];
			shooterId = reader.ReadInt32();
			// Only category and size travel, so the item comes back as a new ItemDescriptorImpl
			// built from those two values.
			item = new ItemDescriptorImpl((ItemCategory)reader.ReadInt32(), (ItemSize)reader.ReadInt32());
			shotId = reader.ReadInt32();
			hitIndex = reader.ReadInt32();
			blocks = new List<BlockData>();
			for (int count = reader.ReadInt32(); count > 0; count--)
				blocks.Add(new BlockData { CubeTypeId = reader.ReadInt32(), Cell = new Byte3(reader.ReadByte(), reader.ReadByte(), reader.ReadByte()), Damage = reader.ReadInt32(), BlockActive = true });
		}
	}
}
