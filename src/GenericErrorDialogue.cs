using UnityEngine;

// The error dialogue: shows a ConfirmationDialogData until one of its buttons closes it.
internal class GenericErrorDialogue : MonoBehaviour
{
	public ConfirmationDialogData Shown;
	public bool isOpen;

	public void Open(ConfirmationDialogData data)
	{
		Shown = data;
		isOpen = true;
		gameObject.SetActive(true);
	}

	public void Close()
	{
		isOpen = false;
		gameObject.SetActive(false);
	}
}
