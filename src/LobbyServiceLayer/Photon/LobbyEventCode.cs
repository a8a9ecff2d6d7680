namespace LobbyServiceLayer.Photon
{
	internal enum LobbyEventCode
	{
	}
}
