/*
 * Handles an incoming friend-invite event. It marks the inviter as InvitePending in the shared
 * friends list, adding a new entry when the name is absent. It then copies the inviter's online
 * flag, avatar and clan name from the event parameters into that entry. Finally it broadcasts the
 * inviter's name together with a read-only view of the list.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

internal sealed class FriendInviteEventHandler : EventHandlerBase<FriendInviteData>, IBattleEventHandler, IEventHandler<FriendInviteData>, FriendInviteReceivedEvent
{
    public FriendInviteEventHandler() : base()
    {
    }

    public override SocialServiceLayer.Photon.SocialEventCode GetEventCode()
    {
        return SocialServiceLayer.Photon.SocialEventCode.FriendInviteReceived;
    }

    protected override void HandleEvent(EventData data)
    {
        string inviterName = (string)data.Parameters[1];
        string clanName = (string)data.Parameters[31];
        byte[] array = (byte[])data.Parameters[33];
        int index = -1;
        // Linear search by exact name. The first match is reused and logged with a warning instead
        // of being added again.
        for (int i = 0; i < FriendsList.friends.Count; i++)
        {
            if (FriendsList.friends[i].Name == inviterName)
            {
                Utility.Console.LogWarning(StringLookup.Get(-1237782510));
                FriendsList.friends[i].InviteStatus = FriendInviteStatus.InvitePending;
                index = i;
                break;
            }
        }
        // No match was found, so a new pending entry is appended and the index points at the last
        // element.
        if (index == -1)
        {
            FriendsList.friends.Add(new Friend(inviterName, FriendInviteStatus.InvitePending));
            index = FriendsList.friends.Count - 1;
        }
        FriendsList.friends[index].IsOnline = (bool)data.Parameters[2];
        Hashtable hashtable = (Hashtable)data.Parameters[9];
        // The avatar hashtable must hold a bool and an int under two looked-up keys; a missing key
        // or wrong type makes the cast throw.
        FriendsList.friends[index].SetAvatar(new AvatarInfo((bool)hashtable[StringLookup.Get(-1237742442)], (int)hashtable[StringLookup.Get(-1237742429)]));
        // A null clan name leaves any clan name already on the entry unchanged.
        if (clanName != null)
        {
            FriendsList.friends[index].ClanName = clanName;
        }
        // AsReadOnly wraps the live list rather than copying it, so receivers see later changes to
        // the friends list.
        FriendInviteData result = new FriendInviteData(inviterName, FriendsList.friends.AsReadOnly());
        Broadcast(result);
    }
}
