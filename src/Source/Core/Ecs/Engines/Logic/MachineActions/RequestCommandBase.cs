using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

// Base of the machine-action commands: carries out a cube request by building the prefab its label names and placing
// it, under the parent if one is given.
internal abstract class RequestCommandBase
{
	[Inject]
	internal IGameObjectFactory Prefabs { private get; set; }

	/// <summary>
	/// Only the label, parent, position and rotation shape the cube built here.
	/// </summary>
	protected GameObject ExecuteRequest(int kind, int slot, Transform parent, Vector3 position, Quaternion rotation, string label, int quantity, bool local)
	{
		GameObject cube = Prefabs.Build(label);
		// With worldPositionStays false, the local pose is kept. The position and rotation set
		// next are world space, so the cube ends at the given pose whatever the parent.
		cube.transform.SetParent(parent, false);
		cube.transform.position = position;
		cube.transform.rotation = rotation;
		return cube;
	}
}
