// Whose a machine part is: its player, and whether this client drives it (the local player's, or a machine it simulates).
internal interface AnimationPart
{
	bool IsLocalPlayer();

	bool IsRemoteMainPlayer();

	bool IsLocalOrMainPlayer();

	int GetOwnerId();
}
