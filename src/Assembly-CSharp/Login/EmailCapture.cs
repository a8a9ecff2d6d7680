using System;
using Authentication;
using UnityEngine;

// Asks the player for an e-mail address at login when the client configuration turns the capture on ("EmailCapture=on")
// and the player has not given one; the address goes to the web services afterwards.
internal class EmailCapture : MonoBehaviour
{
	public UIInput email;

	Action _onDone;

	public void PromptForEmailCaptureIfRequired(User user, Action onDone)
	{
		string capture;
		// A missing or other value than "on" skips the prompt, and onDone runs at once.
		if (user.Email != null || !CoroutineUtility.TryGetItem("EmailCapture", out capture) || capture != "on")
		{
			onDone();
			return;
		}
		_onDone = onDone;
		gameObject.SetActive(true);
	}

	// The prompt's submit button (NGUI).
	public void OnClickSubmit()
	{
		User.Instance().Email = email.value;
		gameObject.SetActive(false);
		_onDone();
	}
}
