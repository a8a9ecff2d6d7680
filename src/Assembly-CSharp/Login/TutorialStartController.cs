using System;
using System.Collections;
using Svelto.ServiceLayer;
using UnityEngine;

// Offers the tutorial to a player who has not been offered it on this machine.
internal class TutorialStartController : MonoBehaviour
{
	bool _offered;

	Action _onClosed;

	// Reads whether the offer was made; the player's record is on the machine, so there is no service error to report.
	public IEnumerator RequestData(Action<ServiceBehaviour> onError)
	{
		// Anything but 1, including the 0 given for a missing key, counts as not offered.
		_offered = PlayerPrefs.GetInt("TutorialOffered", 0) == 1;
		yield break;
	}

	public bool ShouldShowStartTutorialDialog()
	{
		return !_offered;
	}

	public void ShowTutorialStartDialog(Action onClosed)
	{
		// The flag is saved when the dialogue opens, not when it closes, so a player who quits
		// with it open is not offered it again.
		PlayerPrefs.SetInt("TutorialOffered", 1);
		_onClosed = onClosed;
		gameObject.SetActive(true);
	}

	// The dialogue's close button (NGUI).
	public void OnClickClose()
	{
		gameObject.SetActive(false);
		// Set only by ShowTutorialStartDialog, so that call must come first.
		_onClosed();
	}
}
