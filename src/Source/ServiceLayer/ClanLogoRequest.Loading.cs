/*
 * Fetches one clan's logo: LoadClanLogo waits on a ClanLogoImageRequest as a task, which sends the
 * clan name and token as parameters 1 and 2 and returns the image bytes from parameter 1; each
 * decoded logo is stored in _logos under its clan key.
 */
using System.Collections;
using ExitGames.Client.Photon;
using UnityEngine;

// The loading half of ClanLogoRequest: each clan's logo image comes from the web-services server (operation 139).
sealed partial class ClanLogoRequest
{
	IEnumerator LoadClanLogo(string clanKey, string clanName, string token)
	{
		AnswerTask<byte[]> task = new AnswerTask<byte[]>(new ClanLogoImageRequest(clanName, token));
		yield return task;
		Texture2D logo = new Texture2D(2, 2, TextureFormat.ARGB32, false);
		// A null answer, or bytes that LoadImage cannot decode, leave no entry for that clan.
		if (task.answer != null && logo.LoadImage(task.answer))
			_logos[clanKey] = logo;
	}
}

internal sealed class ClanLogoImageRequest : MaintenanceAwareRequest<byte[]>
{
	readonly string clanName;
	readonly string token;

	public ClanLogoImageRequest(string clanName, string token) : base("strSocialError", "strUnableLoadClanLogo", 0)
	{
		this.clanName = clanName;
		this.token = token;
	}

	protected override byte GetOperationCode() { return 139; }

	protected override OperationRequest CreateOperationRequest()
	{
		OperationRequest request = new OperationRequest();
		request.Parameters[1] = clanName;
		request.Parameters[2] = token;
		return request;
	}

	protected override byte[] ParseResponse(OperationResponse response)
	{
		return (byte[])response.Parameters[1];
	}
}
