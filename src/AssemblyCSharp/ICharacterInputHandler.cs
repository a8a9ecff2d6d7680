/*
 * Component and input receiver contract that takes one CharacterInputState on each call.
 */
using Svelto.ES.Legacy;
using UnityEngine;

internal interface ICharacterInputHandler : IComponent, IInputReceiver
{
    void HandleCharacterInput(CharacterInputState input);
}
