/*
 * Fetches the player's mute-all, whisper and local-chat flags and caches them in static
 * FriendListState fields. Execute answers from that cache when all three flags are set, and
 * otherwise sends operation 122 with no parameters. ParseResponse fills the cache from the reply,
 * and ClearCachedFlags empties it so the next Execute goes to the server.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class FetchPlayerFlagsRequest : CompletableTask<ItemFlags>, IServiceRequest, IAnswerOnComplete<ItemFlags>, IVoidServiceRequest
{
	public FetchPlayerFlagsRequest() : base(StringLookup.Get(-1237719679), StringLookup.Get(-1237794836), 0)
	{
	}

	void IVoidServiceRequest.ClearCachedFlags()
	{
		FriendListState.CachedWhisperFlag = null;
		FriendListState.CachedLocalChatFlag = null;
		FriendListState.CachedMuteAllFlag = null;
	}

	protected override byte GetOperationCode()
	{
		return 122;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest { OperationCode = (byte)122, Parameters = new Dictionary<byte, object>() };
	}

	protected override ItemFlags ParseResponse(OperationResponse response)
	{
		// Each flag is read by parameter code 140, 141 or 142; a missing key or a non-bool value
		// throws here.
		bool muteAll = (bool)response.Parameters[(byte)140];
		bool whisper = (bool)response.Parameters[(byte)141];
		bool localChat = (bool)response.Parameters[(byte)142];
		FriendListState.CachedLocalChatFlag = localChat;
		FriendListState.CachedWhisperFlag = whisper;
		FriendListState.CachedMuteAllFlag = muteAll;
		return new ItemFlags(muteAll, localChat, whisper);
	}

	protected override void OnFailed(Exception exception)
	{
		MarkDone();
		base.OnFailed(exception);
	}

	public override void Execute()
	{
		if (FriendListState.CachedWhisperFlag.HasValue && FriendListState.CachedLocalChatFlag.HasValue && FriendListState.CachedMuteAllFlag.HasValue)
		{
			// On a cache hit the success callback runs only if an answer with one is set, but the
			// task is marked done either way.
			if (GetAnswer() != null && GetAnswer().succeed != null)
			{
				ItemFlags flags = new ItemFlags(FriendListState.CachedMuteAllFlag.Value, FriendListState.CachedLocalChatFlag.Value, FriendListState.CachedWhisperFlag.Value);
				GetAnswer().succeed(flags);
			}
			MarkDone();
			return;
		}
		base.Execute();
	}
}
