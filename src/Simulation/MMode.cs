/*
 * An enum declared with no members; its default value is zero.
 */
namespace Simulation
{
	internal enum MMode
	{
	}
}
