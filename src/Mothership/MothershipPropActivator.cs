/*
 * A sealed class in the Mothership namespace with no members.
 */
namespace Mothership
{
	internal sealed class MothershipPropActivator
	{
	}
}
