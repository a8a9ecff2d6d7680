/*
 * Packs a spawn point into 32 bytes and back: three position floats, four rotation floats and an
 * int team id, 4 bytes each. Deserialize must read in exactly the order Serialize writes.
 */
using System.IO;
using UnityEngine;

// The respawn point given to a player: where, facing which way, for which team.
internal sealed class SpawnPointData : SerializableData
{
	public Vector3 position;
	public Quaternion rotation;
	public int teamId;

	/// <summary>
	/// Leaves every field at its default for Deserialize to fill.
	/// </summary>
	public SpawnPointData()
	{
	}

	public SpawnPointData(Vector3 position, Quaternion rotation, int teamId)
	{
		this.position = position;
		this.rotation = rotation;
		this.teamId = teamId;
	}

	public override byte[] Serialize()
	{
		using (MemoryStream stream = new MemoryStream())
		using (BinaryWriter writer = new BinaryWriter(stream))
		{
			writer.Write(position.x);
			writer.Write(position.y);
			writer.Write(position.z);
			writer.Write(rotation.x);
			writer.Write(rotation.y);
			writer.Write(rotation.z);
			writer.Write(rotation.w);
			writer.Write(teamId);
			// ToArray is taken inside the using blocks, before the stream is disposed.
			return stream.ToArray();
		}
	}

	public override void Deserialize(byte[] data)
	{
		using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
		{
			position = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
			// Reads x, y, z, w, matching the write order.
			rotation = new Quaternion(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
			teamId = reader.ReadInt32();
		}
	}
}
