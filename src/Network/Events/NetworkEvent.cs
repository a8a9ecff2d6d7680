namespace Network.Events
{
	// The game-server events, each sent as its byte code.
	internal enum NetworkEvent : byte
	{
		OnConnectedToServer,
		OnFailedToConnectToServer,
		OnConnectionLost,
		OnDisconnectedFromServer,
		OnConnectedToRoom,
		ClientUnregistered,
		SetClientPing,
		ActivateReadyEffect,
		AwardClockCyclesRequest,
		RequestRespawnPoint,
		FreeRespawnPoint,
		StopNanoBeam,
		HitPlayer,
		HitTeamBase,
		HitFusionTower,
		AwardDestroyedCubes
	}
}
