using UnityEngine;

// A button that, clicked, sends its number to its listener's HandleButtonInput.
internal sealed class UIButtonBroadcasterInt : MonoBehaviour
{
	public Transform listener;
	public int sendValue;

	private void OnClick()
	{
		// The value goes as a boxed int, which the presenter treats as a preset index. The
		// listener must have a HandleButtonInput method.
		listener.SendMessage("HandleButtonInput", sendValue);
	}
}
