namespace Simulation
{
	internal interface IEmpLocatorTransformComponent
	{
	}
}
