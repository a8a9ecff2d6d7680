/*
 * An implementer passes each command handler, together with a Type, to the registerer it is given.
 */
using System;

namespace PlayMaker
{
	internal interface IPlayMakerCommandReceiver
	{
		void RegisterAction(Action<Action<PlayMakerCommandParameters>, Type> actionRegisterer);
	}
}
