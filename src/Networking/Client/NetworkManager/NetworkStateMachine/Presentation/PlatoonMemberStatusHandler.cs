/*
 * Applies a platoon member's new state from a social event to the current platoon. It then
 * notifies observers with the member name and the old and new states, and sends the platoon to the
 * GUI as a FriendListResponse.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class PlatoonMemberStatusHandler : PhotonEventHandlerBase<string, PlatoonMemberStatusChange>, IBattleEventHandler, IObservableEventHandler<string, PlatoonMemberStatusChange>, ISocialEventHandler
{
    public override SocialEventCode GetEventCode()
    {
        return SocialEventCode.PlatoonMemberStatusChanged;
    }

    protected override void HandleEvent(EventData eventData)
    {
        // Events are dropped when the local player is not in a platoon.
        if (FriendsList.currentPlatoon.IsInPlatoon())
        {
            Dictionary<byte, object> parameters = eventData.Parameters;
            string memberName = (string) parameters[1];
            PartyStatus.PlatoonMemberState newState = (PartyStatus.PlatoonMemberState) (int) parameters[3];
            // Read before SetMemberStatus so the change still holds the previous state.
            PartyStatus.PlatoonMemberState oldState = FriendsList.currentPlatoon.GetMember(memberName).state;
            FriendsList.currentPlatoon.SetMemberStatus(memberName, newState);

            PlatoonMemberStatusChange change;
            change.previousState = oldState;
            change.newState = newState;
            NotifyObservers(memberName, change);

            // Dispatched after observers run, using the platoon's Clone cast to
            // FriendListResponse.
            WebServicesCleanup.GetInstance().DispatchMessage<GUIMessages, FriendListResponse>((FriendListResponse) FriendsList.currentPlatoon.Clone());
        }
    }
}
