using System;
using UnityEngine;

// Tells a player that the account's e-mail address is not verified yet; its button closes it.
internal class AccountUnverifiedDialog : MonoBehaviour
{
	Action _onClosed;

	public void Show(Action onClosed)
	{
		_onClosed = onClosed;
		gameObject.SetActive(true);
	}

	// The dialogue's close button (NGUI).
	public void OnClickClose()
	{
		gameObject.SetActive(false);
		// Called unchecked, so Show must have come first.
		_onClosed();
	}
}
