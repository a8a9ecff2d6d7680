using System;
using UnityEngine;

// The application's events for the game's services: afoj listeners are called when the application quits.
internal sealed class AppEventService : MonoBehaviour
{
	Action _onQuit = delegate { };

	public void afoj(Action listener)
	{
		_onQuit += listener;
	}

	public void afok(Action listener)
	{
		_onQuit -= listener;
	}

	void OnApplicationQuit()
	{
		_onQuit();
	}
}
