/*
 * Handles a platoon-invite-cancelled event by reading the player name from parameter 19, clearing
 * the stored pending invite and broadcasting that name to listeners.
 */
using ExitGames.Client.Photon;

using SocialServiceLayer.Photon;


internal sealed class PlatoonInviteCancelledHandler : EventHandlerBase<string>, IBattleEventHandler, IEventHandler<string>, IEventMarker
{
    public PlatoonInviteCancelledHandler() {}

    public override SocialEventCode GetEventCode()
    {
        return SocialEventCode.PlatoonInviteCancelled;
    }

    protected override void HandleEvent(EventData eventData)
    {
        string playerName = (string)eventData.Parameters[19];
        FriendsList.pendingPlatoonInvite = null;
        this.Broadcast(playerName);
    }
}
