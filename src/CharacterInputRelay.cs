/*
 * Relays character input to any number of listeners through one multicast delegate.
 */
using Svelto.ES.Legacy;
using System;
using System.Runtime.CompilerServices;

internal sealed class CharacterInputRelay : IComponent, ICharacterInputHandler, IInputReceiver, IInputListener
{
	/// <summary>
	/// Starting from an empty delegate means HandleCharacterInput can invoke it even when no
	/// listener was ever added.
	/// </summary>
	private Action<CharacterInputState> characterInput = delegate { };

	/// <summary>
	/// Adding and removing listeners lock the instance, so concurrent subscriptions are not lost.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCharacterInputListener(Action<CharacterInputState> listener)
	{
		characterInput += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCharacterInputListener(Action<CharacterInputState> listener)
	{
		characterInput -= listener;
	}

	public void HandleCharacterInput(CharacterInputState input)
	{
		characterInput(input);
	}
}
