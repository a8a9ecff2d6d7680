using UnityEngine;

// Shows a confirmation dialog in the game's dialogue.
internal sealed class DialogPresenter
{
	public void Show(ConfirmationDialogData dialog)
	{
		Object.FindObjectOfType<GenericErrorDialogue>().Open(dialog);
	}
}
