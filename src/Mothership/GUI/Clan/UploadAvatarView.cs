using Robocraft.GUI;
using UnityEngine;

namespace Mothership.GUI.Clan
{
	// The avatar part of the create-clan form: the preview of the chosen image; the social messages it gets go to its uploader,
	// the ones it sends go up to the clan screen.
	internal sealed class UploadAvatarView : GenericViewBase
	{
		public UITexture preview;
		ClanAvatarUploader uploader;

		public void InjectController(ClanAvatarUploader avatarUploader)
		{
			uploader = avatarUploader;
		}

		public void BubbleUpToClanRoot(SocialMessage message)
		{
			BubbleMessageUp(message);
		}

		public void SetClanAvatarPreview(Texture2D texture)
		{
			preview.mainTexture = texture;
		}

		protected override void OnMessage(object message)
		{
			if (message is SocialMessage)
				uploader.OnSocialMessage((SocialMessage)message);
		}
	}

	// A dialog to pick a file: its title and the path field, shown while the player picks; submitting the path (empty to
	// cancel) hands it over.
	internal sealed class FileBrowser : MonoBehaviour
	{
		public UILabel title;
		public UIInput path;
		System.Action<string> onSelected;

		public void ShowBrowser(string browserTitle, System.Action<string> onFileSelected)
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
}
