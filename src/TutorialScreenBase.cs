using System.Collections;
using Svelto.IoC;
using UnityEngine;

// A tutorial screen: its PlayMaker FSM runs the tutorial's steps (and takes the game's FSM commands until the screen is
// destroyed), and its dialog says what the tutorial tells it.
internal class TutorialScreenBase : MonoBehaviour, IDependenciesInjectedListener
{
	public PlayMakerFSM stateMachine;
	public UILabel dialog;

	[Inject]
	internal TutorialMessageDispatcher Messages { private get; set; }

	[Inject]
	internal PlayMakerFsmRegistry Fsms { private get; set; }

	public void OnDependenciesInjected()
	{
		// Messages is injected, so subscription waits until injection has finished; OnDestroy
		// undoes it.
		Messages.Subscribe(OnMessage);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	void OnDestroy()
	{
		Fsms.Unregister(stateMachine);
		Messages.Unsubscribe(OnMessage);
	}

	private void OnMessage(TutorialMessageData message)
	{
		// A new message cancels the previous auto-close, so an old timer cannot hide the new text.
		StopAllCoroutines();
		dialog.gameObject.SetActive(!message.hide);
		dialog.text = message.message;
		// A duration of zero or less keeps the dialog up until the next message.
		if (!message.hide && message.duration > 0f)
			StartCoroutine(CloseAfter(message.duration));
	}

	private IEnumerator CloseAfter(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		dialog.gameObject.SetActive(false);
	}
}
