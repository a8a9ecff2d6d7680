// The Fabric events of a cube's six force levels: two loops played while a level is on, and a tail played when it stops.
internal sealed class SoundConfig
{
    public string[] loopEvents = new string[6];
    public string[] fadedLoopEvents = new string[6];
    public string[] tailEvents = new string[6];

    public string[] __n2c18af933157a269b1337bb1() { return loopEvents; }

    public string[] __n6f60c0d6b8bd888dc7b753d3() { return fadedLoopEvents; }

    public string[] __ndeafcf1f6161afff02bd3c62() { return tailEvents; }
}

// Per force level: whether its events are switched on, whether it plays, when it last changed, and its fade volume.
internal sealed class SoundState
{
    readonly bool[] _switchedOn = new bool[6];
    readonly bool[] _playing = new bool[6];
    readonly float[] _changeTimes = new float[6];
    readonly float[] _fadeVolumes = new float[6];

    public bool[] __n1a7ea8e5a3b1e3f611dbac19() { return _switchedOn; }

    public bool[] __n1050083fe8dd919f3f3537ac() { return _playing; }

    public float[] __nd61b8e988eb6d8eed96cb1d8() { return _changeTimes; }

    public float[] __n2928b48316b91ed5747e00fa() { return _fadeVolumes; }
}

// Seconds a level's sound takes to fade in and to fade out.
internal sealed class SoundTiming
{
    public float fadeInTime = 1f;
    public float fadeOutTime = 1f;

    public float __na1dd1f54cfcf5823a32012b9() { return fadeInTime; }

    public float __nc1adcf238ad3d95b0597f09f() { return fadeOutTime; }
}

// The GameObject a cube's sounds play on.
internal sealed class AudioHolder
{
    public UnityEngine.GameObject audioGO;
}
