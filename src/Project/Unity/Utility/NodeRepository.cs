using Svelto.IoC;
using UnityEngine;

// The machine's cubes: removing one takes it off the build grid and destroys its GameObject.
internal sealed class NodeRepository
{
	[Inject]
	public GridService Grid { private get; set; }

	public void __n2c488addbfc67c7f781656af(ChunkDamageEntry entry)
	{
		GameObject cube = Grid.__n04e3c68055b4368913ad3b5c(entry.wsl);
		Grid.__nf8948dad86448e2b8f152fae(entry.wsl);
		if (cube != null)
			Object.Destroy(cube);
	}
}
