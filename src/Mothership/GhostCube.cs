/*
 * A sealed class in the Mothership namespace that declares no members.
 */
namespace Mothership
{
	internal sealed class GhostCube
	{
	}
}
