/*
 * Hands each of its PlayMaker input actions, with its input type, to the given register.
 */
using System;

internal interface IPlayMakerInputsReceiver
{
	void RegisterAction(Action<Action<PlayMakerInputs>, Type> register);
}
