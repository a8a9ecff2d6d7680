namespace SinglePlayerServiceLayer.Photon
{
	internal enum SinglePlayerEventCode
	{
	}
}
