using System;

namespace PlayMaker
{
	// Joins an owner's PlayMaker handlers to an FSM: each command it registers, and each data request it answers, becomes
	// a custom action of the FSM.
	internal static class PlayMakerActions
	{
		public static void Join(PlayMakerFSM fsm, object owner)
		{
			// A command is answered at once: done gets null after the handler runs. A second
			// handler for the same type replaces the first.
			Action<Action<PlayMakerCommandParameters>, Type> command = (handler, type) => fsm.CustomActions[type] = (inputs, done) =>
			{
				handler(new PlayMakerCommandParameters(inputs));
				done(null);
			};
			if (owner is IPlayMakerCommandReceiver)
				((IPlayMakerCommandReceiver)owner).RegisterAction(command);
			if (owner is IPlayMakerInputsReceiver)
				((IPlayMakerInputsReceiver)owner).RegisterAction((handler, type) => command(handler, type));
			if (owner is IPlayMakerBridge)
				((IPlayMakerBridge)owner).RegisterDataRequestHandler((type, handler) => fsm.CustomActions[type] = (inputs, done) => handler(new PlayMakerDataRequest(inputs, done)));
		}
	}
}
