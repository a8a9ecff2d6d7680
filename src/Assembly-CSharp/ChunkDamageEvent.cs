using Svelto.DataStructures;

// Damage dealt to a machine's cubes by one hit: who shot whom, and the cubes of one chunk it damaged or destroyed.
internal sealed class ChunkDamageEvent
{
	public ChunkMeshUpdater chunkMeshUpdater;

	/// <summary>
	/// Cubes the hit destroyed; damagedPixelInfo holds those it only damaged.
	/// </summary>
	public FasterList<ChunkDamageEntry> destroyedPixelInfo = new FasterList<ChunkDamageEntry>();

	public FasterList<ChunkDamageEntry> damagedPixelInfo = new FasterList<ChunkDamageEntry>();

	// The shooter.
	public int shooterId;

	// The player whose machine was hit.
	public int playerHit;

	// The damage dealt.
	public uint damage;

	// Whether the local player shot.
	public bool shotByLocalPlayer;

	// Whether the hit destroyed the machine.
	public bool machineDestroyed;
}
