/*
 * Per-entity audio data read by the sound engine: countdown timer, sound events, audio object,
 * playback state, fade timing and stop dispatcher.
 */
using Svelto.ECS;

internal sealed class SoundNode : NodeWithID
{
    public IFloatAccessor tickTimer;

    public SoundConfig soundConfig;

    public AudioHolder audioHolder;

    public SoundState soundState;

    public SoundTiming soundTiming;

    public IDispatcherHolder eventSource;

    public SoundNode()
    {
    }
}
