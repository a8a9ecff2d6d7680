namespace Simulation
{
	internal interface IEmpLocatorOwnerComponent
	{
	}
}
