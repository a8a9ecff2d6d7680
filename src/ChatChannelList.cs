/*
 * Keeps the player's chat channels in step with the chat server. Load asks for the full list and
 * replaces the local one with the answer. Join and Leave send a request for a single channel and
 * add or remove it locally only once the server answers. The channel requests answer with the same
 * ChannelInfo they were given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.IoC;
using Svelto.ServiceLayer;

// The chat channels the player is in, loaded from the chat server and kept as channels are joined and left.
internal sealed class ChatChannelList : IServiceBehaviourHost
{
	readonly List<ChannelInfo> channels = new List<ChannelInfo>();
	/// <summary>
	/// True from Load's start until its answer or failure; LoadRoutine waits on it.
	/// </summary>
	bool loading;

	[Inject] internal FriendRequestFactory RequestFactory { private get; set; }

	public int GetChannelCount()
	{
		return channels.Count;
	}

	public T GetChannel<T>(int index)
	{
		// The cast through object throws InvalidCastException unless T is ChannelInfo or a type it
		// converts to by reference.
		return (T)(object)channels[index];
	}

	public void Load(Action onComplete, Action<ServiceBehaviour> onBehaviour)
	{
		loading = true;
		RequestFactory.Create<ChatChannelsRequest>().SetAnswer(new ServiceAnswer<ChannelInfo[]>(delegate(ChannelInfo[] loaded)
		{
			// Clearing first makes a reload replace the list instead of appending to it.
			channels.Clear();
			channels.AddRange(loaded);
			loading = false;
			onComplete();
		}, delegate(ServiceBehaviour behaviour)
		{
			loading = false;
			onBehaviour(behaviour);
		})).Execute();
	}

	public IEnumerator LoadRoutine()
	{
		Load(delegate { }, ErrorDialogueService.ShowServiceError);
		// Yields one frame at a time until the answer or failure clears loading.
		while (loading)
			yield return null;
	}

	public void Join(ChannelInfo channel, Action onJoined)
	{
		RequestFactory.Create<JoinChannelRequest, ChannelInfo>(channel).SetAnswer(new ServiceAnswer<ChannelInfo>(delegate(ChannelInfo joined)
		{
			// The joined channel is appended without checking whether it is already listed.
			channels.Add(joined);
			if (onJoined != null)
				onJoined();
		}, ErrorDialogueService.ShowServiceError)).Execute();
	}

	public void Leave(string name, ChannelPrivacy privacy)
	{
		// Name and privacy must both match; when no channel matches, no request is sent.
		ChannelInfo channel = channels.Find(c => c.GetName() == name && c.GetPrivacy() == privacy);
		if (channel != null)
			RequestFactory.Create<LeaveChannelRequest, ChannelInfo>(channel).SetAnswer(new ServiceAnswer<ChannelInfo>(left => channels.Remove(left), ErrorDialogueService.ShowServiceError)).Execute();
	}
}

// The channels the player is in (names in parameter 2, privacies in 3).
internal sealed class ChatChannelsRequest : SocialRequest<string, ChannelInfo[]>
{
	public ChatChannelsRequest() : base(173) { }

	protected override ChannelInfo[] ParseResponse(OperationResponse response)
	{
		string[] names = (string[])response.Parameters[2];
		int[] privacies = (int[])response.Parameters[3];
		ChannelInfo[] loaded = new ChannelInfo[names.Length];
		// Names and privacies are parallel arrays indexed together.
		for (int i = 0; i < names.Length; i++)
			loaded[i] = new ChannelInfo(names[i], (ChannelPrivacy)privacies[i]);
		return loaded;
	}
}

// Joins or leaves a channel, sent as its name (parameter 1) and privacy (parameter 2).
internal abstract class ChannelRequest : SocialRequest<ChannelInfo, ChannelInfo>
{
	protected ChannelRequest(byte operationCode) : base(operationCode) { }

	protected override OperationRequest CreateOperationRequest()
	{
		OperationRequest request = new OperationRequest();
		request.Parameters[1] = parameter.GetName();
		request.Parameters[2] = (int)parameter.GetPrivacy();
		return request;
	}

	protected override ChannelInfo ParseResponse(OperationResponse response)
	{
		// The answer is the channel that was sent, so Leave removes the same instance it found.
		return parameter;
	}
}

internal sealed class JoinChannelRequest : ChannelRequest
{
	public JoinChannelRequest() : base(174) { }
}

internal sealed class LeaveChannelRequest : ChannelRequest
{
	public LeaveChannelRequest() : base(175) { }
}
