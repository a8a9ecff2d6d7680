// Stand-in for Svelto.Ticker's interfaces: a ticker calls Tick/LateTick/PhysicsTick on the tickables added to it.
namespace Svelto.Ticker
{
	public interface ITickableBase { }
	public interface ITickable : ITickableBase { void Tick(float deltaSec); }
	public interface ILateTickable : ITickableBase { void LateTick(float deltaSec); }
	public interface IPhysicallyTickable : ITickableBase { void PhysicsTick(float deltaSec); }
	public interface ITicker
	{
		void Add(ITickableBase tickable);
	}
}
