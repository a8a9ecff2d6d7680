using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class PlatoonMemberStatusHandler : PhotonEventHandlerBase<string, PlatoonMemberStatusChange>, IBattleEventHandler, IObservableEventHandler<string, PlatoonMemberStatusChange>, ISocialEventHandler
{
    public override SocialEventCode GetEventCode()
    {
        return SocialEventCode.PlatoonMemberStatusChanged;
    }

    protected override void ParseData(EventData eventData)
    {
        if (FriendsList.Platoon.IsInPlatoon())
        {
            Dictionary<byte, object> parameters = eventData.Parameters;
            string memberName = (string) parameters[1];
            PartyStatus.PlatoonMemberState newState = (PartyStatus.PlatoonMemberState) (int) parameters[3];
            PartyStatus.PlatoonMemberState oldState = FriendsList.Platoon.GetMember(memberName).status;
            FriendsList.Platoon.SetMemberStatus(memberName, newState);

            PlatoonMemberStatusChange change;
            change.previousState = oldState;
            change.newState = newState;
            NotifyObservers(memberName, change);

            WebServicesCleanup.GetCache().Set<PlatoonDataRequest, FriendListResponse>((FriendListResponse) FriendsList.Platoon.Clone());
        }
    }
}
