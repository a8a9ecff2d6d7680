/*
 * Handles the experience-update event: reads the int at event parameter 8 and broadcasts it
 * through the base handler.
 */
using ExitGames.Client.Photon;

internal sealed class ExperienceUpdateListener : PlayerEventHandler<int>, IBattleEventHandler, IEventHandler<int>, IEventTarget
{
    protected override void HandleEvent(EventData eventData)
    {
        // The unboxing cast needs exactly an int; a boxed long or short throws
        // InvalidCastException.
        int experience = (int)eventData.Parameters[8];
        Broadcast(experience);
    }

    public override SinglePlayerServiceLayer.Photon.SinglePlayerEventCode GetEventCode()
    {
        return SinglePlayerServiceLayer.Photon.SinglePlayerEventCode.UpdateExperience;
    }
}
