/*
 * Declares an empty Mothership class that has no members or behaviour.
 */
namespace Mothership
{
	internal sealed class TopBar
	{
	}
}
