using ExitGames.Client.Photon;

using SocialServiceLayer.Photon;


internal sealed class PlatoonInviteCancelledHandler : EventHandlerBase<string>, IBattleEventHandler, IEventHandler<string>, IEventMarker
{
    public PlatoonInviteCancelledHandler() {}

    public override SocialEventCode GetEventCode()
    {
        return SocialEventCode.PlatoonInviteCancelled;
    }

    protected override void __n5f808cacc6c539c98c00823f(EventData eventData)
    {
        string playerName = (string)eventData.Parameters[19];
        FriendsList.alos = null;
        this.Broadcast(playerName);
    }
}
