namespace LobbyServiceLayer.Photon
{
	// Lobby events reach the client on the social connection (LobbyEventListener), so their codes follow the social ones.
	internal enum LobbyEventCode
	{
		/// <summary>
		/// Handlers are keyed by these values as bytes, so each must stay unique and below 256.
		/// </summary>
		EnterBattle = 10,
		StartConnectionTest = 11
	}
}
