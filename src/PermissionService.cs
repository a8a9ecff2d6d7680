// What the player may do: only a logged-in player enters the game's modes.
internal sealed class PermissionService
{
	public bool CanEnterGameModes()
	{
		// A null or empty username counts as not logged in.
		return !string.IsNullOrEmpty(Authentication.User.Instance().Username);
	}
}
