using UnityEngine;

// Drives an AI bot's machine in place of a player: its machine, the input settings, the machine's AI input, the ground its
// legs stand on and the input device it stands in for.
internal sealed class AIBotController : IInputReceiver
{
	public readonly GameObject root;
	public readonly InputSettings inputSettings;
	public readonly AIInputWrapper input;
	public readonly int legGroundMask;
	public readonly InputDeviceSource inputDevice;
	public int id;

	public AIBotController(GameObject root, InputSettings inputSettings, AIInputWrapper input, int legGroundMask, InputDeviceSource inputDevice)
	{
		this.root = root;
		this.inputSettings = inputSettings;
		this.input = input;
		this.legGroundMask = legGroundMask;
		this.inputDevice = inputDevice;
	}

	public void SetId(int id)
	{
		this.id = id;
	}
}
