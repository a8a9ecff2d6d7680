/*
 * An input component that, on a true value, sends a reliable client-unregistered event through the
 * injected command bus and then removes itself from the entity system context held by the injected
 * weak reference.
 */
using Svelto.DataStructures;
using Svelto.ES.Legacy;

internal sealed class ClientUnregisterComponent : Svelto.ES.Legacy.IComponent, IInputReceiver, IBoolSetter
{
	private CommandBus dispatcher;

	private WeakReference<IEntitySystemContext> contextReference;

	[Svelto.IoC.Inject]
	public CommandBus Dispatcher
	{
		private get
		{
			return dispatcher;
		}
		set
		{
			dispatcher = value;
		}
	}

	[Svelto.IoC.Inject]
	public WeakReference<IEntitySystemContext> ContextReference
	{
		private get
		{
			return contextReference;
		}
		set
		{
			contextReference = value;
		}
	}

	public void SetBool(bool value)
	{
		// Only true acts; a false value is ignored.
		if (value)
		{
			Dispatcher.SendReliable(Network.Events.NetworkEvent.ClientUnregistered, new SerializableData());
			ContextReference.Target.RemoveComponent(this);
		}
	}
}
