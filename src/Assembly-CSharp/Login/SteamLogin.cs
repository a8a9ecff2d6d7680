using System;
using Authentication;
using Steamworks;
using UnityEngine;

// The login scene's Steam panel: logs in with the Steam account Steam runs with, and links a game account to it.
internal class SteamLogin : MonoBehaviour
{
	public void Show(bool show)
	{
		gameObject.SetActive(show);
	}

	// The panel's login button (NGUI).
	public void OnClickSteamLogin()
	{
		Login.Login login = GetComponentInParent<Login.Login>();
		// Steam authentication starts only inside the login's pre-authentication callback; its
		// success and error go to the parent login's handlers.
		login.PreAuthentication(delegate
		{
			RoboAuthService.AuthenticateWithSteam(SteamUser.GetSteamID().m_SteamID, login.OnSteamLoginSuccess, login.OnLoginError);
		});
	}

	/// <summary>
	/// Links the named game account to the Steam ID of the user Steam runs with; the outcome
	/// arrives through the callbacks.
	/// </summary>
	public void LinkWithSteam(string username, string password, Action onLinked, Action<Exception> onError)
	{
		RoboAuthService.LinkSteamAccount(username, password, SteamUser.GetSteamID().m_SteamID, onLinked, onError);
	}
}
