using Svelto.Command;

// The player's avatar is now the one chosen.
internal sealed class SetAvatarInfoCommand : ICommand
{
	private AvatarInfo _avatar;

	/// <summary>
	/// Call before Execute. It returns this so the call can be chained.
	/// </summary>
	public SetAvatarInfoCommand WithAvatarInfo(AvatarInfo avatar)
	{
		_avatar = avatar;
		return this;
	}

	public void Execute()
	{
		Authentication.User.Instance().Avatar = _avatar;
	}
}
