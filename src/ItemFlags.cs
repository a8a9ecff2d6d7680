/// <summary>
/// Immutable trio of flags, MuteAll, LocalChat and Whisper, fixed by the constructor and only
/// readable afterwards.
/// </summary>
struct ItemFlags
{
    public readonly bool MuteAll;
    public readonly bool LocalChat;
    public readonly bool Whisper;

    public ItemFlags(bool muteAll, bool localChat, bool whisper)
    {
        MuteAll = muteAll;
        LocalChat = localChat;
        Whisper = whisper;
    }
}
