/*
 * Character input handler that also lets Action listeners subscribe to and unsubscribe from
 * CharacterInputState values, beyond the single HandleCharacterInput entry it inherits.
 */
using System;
using Svelto.ES.Legacy;
using UnityEngine;
using Svelto.Context;

internal interface IInputHandlerSource : IComponent, ICharacterInputHandler, IInputReceiver
{
    void AddInputListener(Action<CharacterInputState> listener);
	
	void RemoveInputListener(Action<CharacterInputState> listener);
}
