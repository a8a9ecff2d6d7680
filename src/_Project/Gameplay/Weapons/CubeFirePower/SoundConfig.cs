// The Fabric events of a cube's six force levels: two loops played while a level is on, and a tail played when it stops.
internal sealed class SoundConfig
{
    /// <summary>
    /// Slot i holds level i + 1. The audio engine indexes all three arrays with the same slot.
    /// </summary>
    public string[] loopEvents = new string[6];
    public string[] fadedLoopEvents = new string[6];
    public string[] tailEvents = new string[6];

    public string[] GetLoopEvents() { return loopEvents; }

    public string[] GetFadedLoopEvents() { return fadedLoopEvents; }

    public string[] GetTailEvents() { return tailEvents; }
}

// Per force level: whether its events are switched on, whether it plays, when it last changed, and its fade volume.
internal sealed class SoundState
{
    /// <summary>
    /// Six entries to match SoundConfig's slots. All start false or 0, so every level begins off.
    /// </summary>
    readonly bool[] _switchedOn = new bool[6];
    readonly bool[] _playing = new bool[6];
    readonly float[] _changeTimes = new float[6];
    readonly float[] _fadeVolumes = new float[6];

    public bool[] GetSwitchedOn() { return _switchedOn; }

    public bool[] GetPlaying() { return _playing; }

    public float[] GetChangeTimes() { return _changeTimes; }

    public float[] GetFadeVolumes() { return _fadeVolumes; }
}

// Seconds a level's sound takes to fade in and to fade out.
internal sealed class SoundTiming
{
    /// <summary>
    /// Seconds. The fade divides by these, so they must be above zero.
    /// </summary>
    public float fadeInTime = 1f;
    public float fadeOutTime = 1f;

    public float GetFadeInTime() { return fadeInTime; }

    public float GetFadeOutTime() { return fadeOutTime; }
}

// The GameObject a cube's sounds play on.
internal sealed class AudioHolder
{
    public UnityEngine.GameObject audioGO;
}
