namespace Simulation
{
	internal interface IEmpStunDurationComponent
	{
	}
}
