// Stand-in for Steamworks.NET (SteamAPI, SteamUser, SteamUtils, SteamFriends, CSteamID): Steam is not running unless the host logs a user on.
namespace Steamworks
{
	public static class SteamAPI
	{
		// Host side: the Steam id of the user logged on to a running Steam client; 0 (the default) means Steam is not running.
		public static ulong HostLoggedOnUser;
		internal static bool initialised;
		internal static readonly System.Collections.Generic.List<System.Action> posted = new System.Collections.Generic.List<System.Action>();
		// A new Steam session: no callback of an earlier one is still due.
		public static bool Init()
		{
			posted.Clear();
			return initialised = HostLoggedOnUser != 0;
		}
		public static void RunCallbacks()
		{
			System.Action[] due = posted.ToArray();
			posted.Clear();
			foreach (System.Action callback in due) callback();
		}
		// Host side: the user closes the Steam overlay.
		public static void HostCloseOverlay()
		{
			if (SteamFriends.OverlayPage == null) return;
			SteamFriends.OverlayPage = null;
			Callback<GameOverlayActivated_t>.Post(new GameOverlayActivated_t { m_bActive = 0 });
		}
	}

	public struct CSteamID
	{
		public ulong m_SteamID;
		public CSteamID(ulong id) { m_SteamID = id; }
		public override string ToString() { return m_SteamID.ToString(); }
	}

	public enum ENotificationPosition { k_EPositionTopLeft, k_EPositionTopRight, k_EPositionBottomLeft, k_EPositionBottomRight }

	public static class SteamUser
	{
		public static bool BLoggedOn() { return SteamAPI.initialised; }
		public static CSteamID GetSteamID() { return new CSteamID(SteamAPI.initialised ? SteamAPI.HostLoggedOnUser : 0); }
	}

	public static class SteamUtils
	{
		public static ENotificationPosition NotificationPosition;
		public static void SetOverlayNotificationPosition(ENotificationPosition position) { NotificationPosition = position; }
		/// <summary>
		/// This is true whenever Steam is initialised here, although Steam answers false while its
		/// overlay is disabled or not yet loaded.
		/// </summary>
		public static bool IsOverlayEnabled() { return SteamAPI.initialised; }
	}

	public static class SteamFriends
	{
		// The web page the overlay shows; null while the overlay is closed.
		public static string OverlayPage;
		public static void ActivateGameOverlayToWebPage(string url)
		{
			if (!SteamAPI.initialised) return;
			OverlayPage = url;
			Callback<GameOverlayActivated_t>.Post(new GameOverlayActivated_t { m_bActive = 1 });
		}
	}
}
