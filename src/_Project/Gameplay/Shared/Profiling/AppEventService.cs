using System;
using UnityEngine;

// The application's events for the game's services: the quit listeners are called when the application quits.
internal sealed class AppEventService : MonoBehaviour
{
	/// <summary>
	/// Starts as an empty delegate so the quit call needs no null check, even after every listener
	/// is removed.
	/// </summary>
	Action _onQuit = delegate { };

	public void AddQuitListener(Action listener)
	{
		_onQuit += listener;
	}

	public void RemoveQuitListener(Action listener)
	{
		_onQuit -= listener;
	}

	void OnApplicationQuit()
	{
		_onQuit();
	}
}
