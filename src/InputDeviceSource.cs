// The player's input device, the input of the machine the player drives.
internal sealed class InputDeviceSource : IInputReceiver
{
}
