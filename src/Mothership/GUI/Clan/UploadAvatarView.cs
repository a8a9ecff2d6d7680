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
}
