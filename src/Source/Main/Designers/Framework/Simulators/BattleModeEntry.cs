/// <summary>
/// Joins the battle chat channel on activation and leaves the same channel on deactivation, with
/// Battle privacy both times.
/// </summary>
internal class BattleModeEntry : BattleModeBase, IDependenciesInjectedListener
{
    public override void OnActivate()
    {
        JoinBattleChannel();
    }

    public override void OnDeactivate()
    {
        LeaveBattleChannel();
    }

    private void JoinBattleChannel()
    {
        JoinChannel(GetChannelName(), ChannelPrivacy.Battle, null);
    }

    private void LeaveBattleChannel()
    {
        LeaveChannel(GetChannelName(), ChannelPrivacy.Battle);
    }
}
