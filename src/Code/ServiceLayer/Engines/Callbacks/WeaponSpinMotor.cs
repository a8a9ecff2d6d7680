using Svelto.ECS.Legacy;
using UnityEngine;

// A weapon's spin motor: whether it runs and how fast, and the dispatchers that tell of its start, its stop and the action a start leads to.
internal sealed class WeaponSpinMotor : MonoBehaviour, IMotorState
{
	public bool running;
	public float speed;
	private Dispatcher<IMotorState, int> _start, _stop, _action;

	private void Awake()
	{
		_start = new Dispatcher<IMotorState, int>(this);
		_stop = new Dispatcher<IMotorState, int>(this);
		_action = new Dispatcher<IMotorState, int>(this);
	}

	public bool IsRunning() { return running; }

	public void SetRunning(bool running) { this.running = running; }

	public float GetSpeed() { return speed; }

	public void SetSpeed(float speed) { this.speed = speed; }

	public Dispatcher<IMotorState, int> GetStartDispatcher() { return _start; }

	public Dispatcher<IMotorState, int> GetStopDispatcher() { return _stop; }

	public Dispatcher<IMotorState, int> GetActionDispatcher() { return _action; }
}
