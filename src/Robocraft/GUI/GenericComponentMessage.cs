namespace Robocraft.GUI
{
	internal sealed class GenericComponentMessage
	{
	}
}
