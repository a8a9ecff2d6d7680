/*
 * Exposes a read-only flag for whether an EMP locator is on my team.
 */
namespace Simulation
{
	internal interface IEmpLocatorOwnerComponent
	{
		bool isOnMyTeam { get; }
	}
}
