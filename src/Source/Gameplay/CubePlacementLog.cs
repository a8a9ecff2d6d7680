// The build log: each cube placed on the machine.
internal sealed class CubePlacementLog
{
	public void LogPlaced(ChunkDamageEntry entry)
	{
		// Writes one console line for each cube placed: the type ID, then x,y,z.
		Utility.Console.Log("Cube " + entry.GetCubeInfo().cubeType.ID + " placed at " + entry.gridPosition.x + "," + entry.gridPosition.y + "," + entry.gridPosition.z);
	}
}
