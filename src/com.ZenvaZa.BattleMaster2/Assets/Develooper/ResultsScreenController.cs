using UnityEngine;

// The bundle award results: Show puts the text of what was awarded on its dialog, whose Submit button goes on.
internal sealed class ResultsScreenController
{
	public readonly ResultsDialog Dialog = new ResultsDialog();

	internal string shownText;

	public void Show(string text)
	{
		shownText = text;
	}
}

internal sealed class ResultsDialog
{
	public readonly UIButton Submit = new GameObject("Submit").AddComponent<UIButton>();
}
