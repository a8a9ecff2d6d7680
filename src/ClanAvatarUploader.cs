/*
 * Lets the user pick a clan avatar image from disk and shows a preview of it. A create-clan upload
 * click opens the file browser, and the chosen path comes back to OnFileSelected. There, the image
 * is scaled to 100×100, re-encoded as JPG and size-checked before the preview is set. A short busy
 * flag stops the browser from reopening right after a selection.
 */
using Mothership;
using Mothership.GUI.Clan;
using System;
using System.Collections;
using System.IO;
using UnityEngine;

internal sealed class ClanAvatarUploader
{
	private UploadAvatarView view;

	private FileBrowser fileBrowser;

	/// <summary>
	/// Set for 0.25 seconds after each selection; while set, upload clicks are ignored.
	/// </summary>
	private bool isBusy;

	private SocialMessage avatarSelectedMessage = new SocialMessage(SocialMessageType.NewClanAvatarSelected, string.Empty, null);

	public void BindView(UploadAvatarView uploadView)
	{
		view = uploadView;
		fileBrowser = uploadView.GetComponent<FileBrowser>();
	}

	public void OnSocialMessage(SocialMessage message)
	{
		if (!isBusy && message.messageDispatched == SocialMessageType.CreateClanUploadAvatarClicked)
		{
			fileBrowser.ShowBrowser(Localization.Get(StringLookup.Get(-1237767266)), OnFileSelected);
		}
	}

	private void OnFileSelected(string path)
	{
		// The cooldown and the notification also run when the path is empty, so a cancelled browse
		// still counts as a selection.
		StartUploadCooldown();
		view.BubbleMessageUp(avatarSelectedMessage);
		if (string.IsNullOrEmpty(path))
		{
			return;
		}
		byte[] data;
		try
		{
			data = File.ReadAllBytes(path);
		}
		catch (Exception innerException)
		{
			throw new Exception(StringLookup.Get(-1237765071), innerException);
		}
		// A 1×1 placeholder is enough, because LoadImage resizes the texture to the image's own
		// size.
		Texture2D texture2D = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		if (!texture2D.LoadImage(data))
		{
			throw new Exception(StringLookup.Get(-1237765028));
		}
		TextureScale.Bilinear(texture2D, 100, 100);
		data = texture2D.EncodeToJPG();
		// The limit is checked on the encoded JPG bytes, not on the original file.
		if (data.Length > 50000)
		{
			throw new Exception(StringLookup.Get(-1237764996));
		}
		// Reloading the JPG bytes makes the preview show the compressed image that would be
		// uploaded.
		texture2D.LoadImage(data);
		view.SetClanAvatarPreview(texture2D);
	}

	private void StartUploadCooldown()
	{
		isBusy = true;
		TaskRunner.Instance.Run(ResetBusyFlag);
	}

	private IEnumerator ResetBusyFlag()
	{
		yield return new WaitForSeconds(0.25f);
		isBusy = false;
	}
}
