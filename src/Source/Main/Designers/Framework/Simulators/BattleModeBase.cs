using Svelto.Context;
using Svelto.IoC;

// Base of the chat modes the chat system switches on and off (the battle's chat among them): a mode joins and leaves chat
// channels, and a battle mode's channel is the battle's room. A mode still on when the context ends leaves its channel.
internal abstract class BattleModeBase : IWaitForFrameworkDestruction
{
	[Inject] internal ChatChannelList Channels { private get; set; }
	[Inject] internal IContextNotifer ContextNotifier { private get; set; }

	public abstract void OnActivate();

	public abstract void OnDeactivate();

	public void OnDependenciesInjected()
	{
		ContextNotifier.AddFrameworkDestructionListener(this);
	}

	public void OnFrameworkDestroyed()
	{
		OnDeactivate();
	}

	protected string GetChannelName()
	{
		return SessionState.RoomId.ToString();
	}

	protected void JoinChannel(string name, ChannelPrivacy privacy, System.Action onJoined)
	{
		Channels.Join(new ChannelInfo(name, privacy), onJoined);
	}

	protected void LeaveChannel(string name, ChannelPrivacy privacy)
	{
		Channels.Leave(name, privacy);
	}
}
