using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

// The player's avatar: op 82, whether it is custom in parameter 1 and the preset's index in parameter 2.
internal sealed class LoadAvatarInfoRequest : ServiceQueryBase<AvatarInfo>
{
	public LoadAvatarInfoRequest() : base("strWebServicesError", "strUnableLoadAvatar", 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 82;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest { Parameters = new Dictionary<byte, object>() };
	}

	protected override AvatarInfo ParseResponse(OperationResponse response)
	{
		// Both keys must be in the response, or the dictionary indexer throws. Convert accepts
		// whichever numeric type the server sends.
		return new AvatarInfo(Convert.ToBoolean(response.Parameters[1]), Convert.ToInt32(response.Parameters[2]));
	}
}

// Sets the player's avatar: op 83 with whether it is custom and the preset's index.
internal sealed class SetAvatarInfoRequest : PhotonRequestBase, IServiceRequest<AvatarInfo>
{
	private AvatarInfo _avatar;

	public SetAvatarInfoRequest() : base("strWebServicesError", "strUnableSaveAvatar", 0)
	{
	}

	/// <summary>
	/// Call before Execute: the request sends whatever _avatar holds when it is built.
	/// </summary>
	public void Inject(AvatarInfo avatar)
	{
		_avatar = avatar;
	}

	protected override byte GetOperationCode()
	{
		return 83;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		// Keys 1 and 2 match the layout LoadAvatarInfoRequest reads back.
		return new OperationRequest { Parameters = new Dictionary<byte, object> { { 1, _avatar.IsCustomAvatar }, { 2, _avatar.presetAvatarIndex } } };
	}
}

// Uploads the player's custom avatar: op 84 with the JPG.
internal sealed class UploadCustomAvatarRequest : PhotonRequestBase, IServiceRequest<byte[]>
{
	private byte[] _jpg;

	public UploadCustomAvatarRequest() : base("strWebServicesError", "strUnableSaveAvatar", 0)
	{
	}

	/// <summary>
	/// The bytes are sent as given. The 50000-byte limit is checked in the presenter, not here.
	/// </summary>
	public void Inject(byte[] jpg)
	{
		_jpg = jpg;
	}

	protected override byte GetOperationCode()
	{
		return 84;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest { Parameters = new Dictionary<byte, object> { { 1, _jpg } } };
	}
}

// Closes the player's lobby, so the next one opens with the new avatar: op 85.
internal sealed class CloseLobbyRequest : PhotonRequestBase
{
	/// <summary>
	/// Uses the social error strings rather than the avatar ones, so a failure shows as a social
	/// error.
	/// </summary>
	public CloseLobbyRequest() : base("strSocialErrorTitle", "strSocialErrorBody", 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 85;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest { Parameters = new Dictionary<byte, object>() };
	}
}
