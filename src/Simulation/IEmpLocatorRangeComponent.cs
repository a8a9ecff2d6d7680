/*
 * Declares an empty interface for an EMP locator's range, with no members.
 */
namespace Simulation
{
	internal interface IEmpLocatorRangeComponent
	{
	}
}
