using System;
using System.Collections.Generic;

// Event handler bindings: each handler is created once and bound under the interface its observers know it by (the
// latest binding of a key is the one found); the Photon event handlers among those these bindings made are handed to
// the dispatcher of their client's events.
internal abstract class EventHandlerBindings
{
	/// <summary>
	/// Static, so shared by every bindings instance. Binding the same key again, from any instance,
	/// replaces the earlier handler.
	/// </summary>
	static readonly Dictionary<Type, object> bound = new Dictionary<Type, object>();
	/// <summary>
	/// Per instance: Register hands over only the handlers this instance created.
	/// </summary>
	readonly List<object> made = new List<object>();

	protected void Bind<TKey, THandler>() where THandler : new()
	{
		// Every Bind creates a new handler, so two Binds of one handler type make two separate
		// objects.
		THandler handler = new THandler();
		bound[typeof(TKey)] = handler;
		made.Add(handler);
	}

	internal void Register(PhotonEventDispatcher dispatcher)
	{
		foreach (object handler in made)
		{
			IBattleEventHandler eventHandler = handler as IBattleEventHandler;
			if (eventHandler != null)
				dispatcher.Add((byte)eventHandler.GetHandledEventCode(), eventHandler.HandleEvent);
		}
	}

	internal static object Bound(Type key)
	{
		object handler;
		// An unbound key gives null rather than throwing.
		bound.TryGetValue(key, out handler);
		return handler;
	}
}

internal interface dje { }
internal interface djh { }

// The keys of the ServiceBindings bindings, and the bound handlers not written elsewhere.
internal interface cat { }
internal interface axh { }
internal interface cas { }
internal interface awu { }
internal interface axg { }
internal interface ju { }
internal interface tp { }
internal interface abb { }
internal interface dqp { }
internal interface bcw { }
internal interface dni { }
internal interface bmf { }
internal interface ctb { }
internal interface aoa { }
internal interface bvm { }
internal interface aoq { }
internal interface adr { }
internal interface cyu { }
internal interface ec { }
internal interface ask { }
internal interface awt { }
internal interface fv { }
internal interface bny { }
internal interface axk { }
internal interface afr { }
internal sealed class mq { }
internal sealed class box { }
internal sealed class cce { }
internal sealed class csa { }
internal sealed class dng { }
internal sealed class cor { }
internal sealed class chg { }
internal sealed class abu { }
internal sealed class amu { }
internal sealed class dqf { }
internal sealed class dfk { }
internal sealed class dhn { }
internal sealed class btc { }
internal sealed class bfj { }
internal sealed class dsz { }
internal sealed class aio { }
internal sealed class amv { }
internal sealed class auv { }
internal sealed class amn { }
internal sealed class dku { }
internal sealed class dhb { }
internal sealed class dvl { }
