using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

namespace Authentication
{
	// The account service of the auth server ("auth" in Resources/config/servers): logs a player in with a name and password
	// (operation 1) or with the Steam account (operation 2), links the two (operation 3), or signs the player in on a page of
	// the game's site (operation 4). Its answer is the account's data (Username, Token, Developer, Color, OutfitCosmeticIdData)
	// or the page's Url; a refusal carries the key of the game's text for it.
	internal sealed class RoboAuthService : IPhotonPeerListener
	{
		readonly PhotonPeer peer;
		readonly OperationRequest request;
		readonly Action<Dictionary<string, object>> onSuccess;
		readonly Action<Exception> onError;

		/// <summary>
		/// Each call opens its own peer and connection. The request is only sent once the
		/// connection is up, in OnStatusChanged.
		/// </summary>
		RoboAuthService(OperationRequest request, Action<Dictionary<string, object>> onSuccess, Action<Exception> onError)
		{
			this.request = request;
			this.onSuccess = onSuccess;
			this.onError = onError;
			peer = new PhotonPeer(this, ConnectionProtocol.Tcp);
			peer.Connect(DefaultServiceRegistry.ConfiguredAddress("auth"), StringLookup.Get(-1237744142));
		}

		public static void Authenticate(string username, string password, Action<Dictionary<string, object>> onSuccess, Action<Exception> onError)
		{
			new RoboAuthService(new OperationRequest { OperationCode = 1, Parameters = { { 1, username }, { 2, password } } }, onSuccess, onError);
		}

		public static void AuthenticateWithSteam(ulong steamId, Action<Dictionary<string, object>> onSuccess, Action<Exception> onError)
		{
			// The id travels as a long with the same bits, so ids above long.MaxValue arrive
			// negative.
			new RoboAuthService(new OperationRequest { OperationCode = 2, Parameters = { { 3, (long)steamId } } }, onSuccess, onError);
		}

		public static void LinkSteamAccount(string username, string password, ulong steamId, Action onLinked, Action<Exception> onError)
		{
			// The account data in the answer is dropped; only success is reported.
			new RoboAuthService(new OperationRequest { OperationCode = 3, Parameters = { { 1, username }, { 2, password }, { 3, (long)steamId } } }, data => onLinked(), onError);
		}

		public static void RequestWebPage(string username, bool steam, ulong steamId, string buildNo, string page, Action<Dictionary<string, object>> onSuccess, Action<Exception> onError)
		{
			new RoboAuthService(new OperationRequest { OperationCode = 4, Parameters = { { 1, username }, { 3, (long)steamId }, { 4, steam }, { 5, buildNo }, { 6, page } } }, onSuccess, onError);
		}

		public void OnStatusChanged(StatusCode statusCode)
		{
			// A Disconnect status, which follows the disconnect in OnOperationResponse, reports
			// nothing. This keeps an answer from being followed by an error.
			if (statusCode == StatusCode.Connect)
				peer.OpCustom(request, true, 0, true);
			else if (statusCode == StatusCode.ExceptionOnConnect || statusCode == StatusCode.DisconnectByServer)
				onError(new Exception(StringTableBase<StringTable>.Instance.GetString("strUnableAuthenticate")));
		}

		public void OnOperationResponse(OperationResponse response)
		{
			// The connection serves a single request, so it is closed before the answer is handed
			// on.
			peer.Disconnect();
			// Parameter 1 holds the account data. On a refusal, DebugMessage is the string-table
			// key.
			if (response.ReturnCode == 0)
				onSuccess((Dictionary<string, object>)response[1]);
			else
				onError(new Exception(StringTableBase<StringTable>.Instance.GetString(response.DebugMessage)));
		}

		// The auth server sends no events.
		public void OnEvent(EventData eventData)
		{
		}
	}
}
