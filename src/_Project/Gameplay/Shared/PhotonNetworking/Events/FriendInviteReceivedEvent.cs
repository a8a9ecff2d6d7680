using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

internal sealed class FriendInviteEventHandler : EventHandlerBase<dhr>, IBattleEventHandler, IEventHandler<dhr>, dtc
{
    public FriendInviteEventHandler() : base()
    {
    }

    public override SocialServiceLayer.Photon.SocialEventCode GetEventCode()
    {
        return SocialServiceLayer.Photon.SocialEventCode.FriendInviteReceived;
    }

    protected override void __n5f808cacc6c539c98c00823f(EventData data)
    {
        string text = (string)data.Parameters[1];
        string text2 = (string)data.Parameters[31];
        byte[] array = (byte[])data.Parameters[33];
        int num = -1;
        for (int i = 0; i < FriendsList.alop.Count; i++)
        {
            if (FriendsList.alop[i].Name == text)
            {
                Utility.Console.LogWarning(StringLookup.Get(-1237782510));
                FriendsList.alop[i].InviteStatus = FriendInviteStatus.InvitePending;
                num = i;
                break;
            }
        }
        if (num == -1)
        {
            FriendsList.alop.Add(new Friend(text, FriendInviteStatus.InvitePending));
            num = FriendsList.alop.Count - 1;
        }
        FriendsList.alop[num].IsOnline = (bool)data.Parameters[2];
        Hashtable hashtable = (Hashtable)data.Parameters[9];
        FriendsList.alop[num].annj(new AvatarInfo((bool)hashtable[StringLookup.Get(-1237742442)], (int)hashtable[StringLookup.Get(-1237742429)]));
        if (text2 != null)
        {
            FriendsList.alop[num].ClanName = text2;
        }
        dhr result = new dhr(text, FriendsList.alop.AsReadOnly());
        Broadcast(result);
    }
}
