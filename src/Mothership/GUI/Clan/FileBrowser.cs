using UnityEngine;

// A dialog to pick a file: its title and the path field, shown while the player picks; submitting the path (empty to
// cancel) hands it over.
internal sealed class FileBrowser : MonoBehaviour
{
	public delegate void FinishedCallback(string path);

	public UILabel title;
	public UIInput path;
	FinishedCallback onSelected;

	public void ShowBrowser(string browserTitle, FinishedCallback onFileSelected)
	{
		if (onSelected == null)
			path.onSubmit.Add(new EventDelegate(OnPathSubmitted));
		title.text = browserTitle;
		onSelected = onFileSelected;
		path.gameObject.SetActive(true);
	}

	void OnPathSubmitted()
	{
		path.gameObject.SetActive(false);
		onSelected(path.value);
	}
}
