// A player's avatar: an uploaded custom one, or one of the preset avatars.
internal sealed class AvatarInfo
{
	public readonly bool IsCustomAvatar;
	/// <summary>
	/// The index is stored even for a custom avatar. The flag decides which one applies.
	/// </summary>
	public readonly int presetAvatarIndex;

	public AvatarInfo(bool isCustomAvatar, int presetAvatarIndex)
	{
		IsCustomAvatar = isCustomAvatar;
		this.presetAvatarIndex = presetAvatarIndex;
	}
}
