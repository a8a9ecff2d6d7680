using System.Collections.Generic;
using Svelto.DataStructures;
using UnityEngine;

// The mesh of a chunk of a machine's cubes. Its shader reads two textures with one pixel per cube: how damaged the cube
// looks, and whether it is gone. A cube whose texture is renewed (repaired, respawned) looks whole again.
internal sealed class ChunkMeshUpdater : MonoBehaviour
{
	/// <summary>
	/// One byte per cube, keyed by its grid position in the chunk.
	/// </summary>
	public readonly Dictionary<Byte3, byte> damagePixels = new Dictionary<Byte3, byte>();

	public readonly Dictionary<Byte3, byte> destroyPixels = new Dictionary<Byte3, byte>();

	public void UpdateDamageTexture(FasterList<ChunkDamageEntry> damaged, FasterList<ChunkDamageEntry> renewed)
	{
		Paint(damagePixels, damaged, renewed);
	}

	public void UpdateDestroyTexture(FasterList<ChunkDamageEntry> destroyed, FasterList<ChunkDamageEntry> renewed)
	{
		Paint(destroyPixels, destroyed, renewed);
	}

	/// <summary>
	/// Marked cubes get 255 and renewed ones 0; renewed are painted last, so a cube in both ends
	/// whole.
	/// </summary>
	private static void Paint(Dictionary<Byte3, byte> pixels, FasterList<ChunkDamageEntry> marked, FasterList<ChunkDamageEntry> renewed)
	{
		foreach (ChunkDamageEntry entry in marked)
			pixels[entry.gridPosition] = byte.MaxValue;
		foreach (ChunkDamageEntry entry in renewed)
			pixels[entry.gridPosition] = 0;
	}
}
