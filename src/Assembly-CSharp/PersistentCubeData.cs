using System.Collections.Generic;

internal sealed class PersistentCubeData
{
	public CubeTypeID cubeType;

	public CubeCategory category;

	public List<ConnectionPoint> connectionPoints = new List<ConnectionPoint>();

	public HashSet<Int3> attachablePoints = new HashSet<Int3>();

	public uint cloneOfCube;
	public bool isIndestructible;
	public bool alwaysUnlocked;
	public bool isALeagueBadge;
	public CubeTypeID unlockingCube;
	public CubeFlags supportedLegTypes;
	public string descriptionStrKey;
	public int health;
	public int shields;
	public uint cpuRating;
	public BuildVisibility buildModeVisibility;
	public bool greyOutInTutorial;
	public bool protoniumCube;
	public bool isArmour;
	public int level;
	public string[] displayStats;
	public ItemDescriptor itemData;

	// A cube whose prefab gave it no connection points joins its neighbours on all six faces.
	public void InitConnections()
	{
		// Fills only an empty list, so a second call adds nothing, and a prefab with any points
		// keeps only its own.
		if (connectionPoints.Count == 0)
			foreach (Int3 offset in new[] { Int3.right, Int3.left, Int3.up, Int3.down, Int3.forward, Int3.back })
				connectionPoints.Add(new ConnectionPoint { offset = offset });
	}

	// The cells next to the cube where another cube may be attached: those its connection points reach.
	public void InitAttachablePoints()
	{
		// Cleared first so points dropped since an earlier call do not stay. Run it after
		// InitConnections, or the six default faces are missing.
		attachablePoints.Clear();
		foreach (ConnectionPoint point in connectionPoints)
			attachablePoints.Add(point.offset);
	}

	// A clone has the shape of its original.
	public void CloneFrom(PersistentCubeData original)
	{
		// Only the category and shape are taken; stats and flags stay the clone's own.
		category = original.category;
		// New collections, so adding to or removing from the clone's leaves the original's
		// untouched.
		connectionPoints = new List<ConnectionPoint>(original.connectionPoints);
		attachablePoints = new HashSet<Int3>(original.attachablePoints);
	}
}
