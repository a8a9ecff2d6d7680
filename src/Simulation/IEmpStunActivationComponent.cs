namespace Simulation
{
	internal interface IEmpStunActivationComponent
	{
	}
}
