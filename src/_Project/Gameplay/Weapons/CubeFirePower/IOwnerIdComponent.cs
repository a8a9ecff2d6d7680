// The id of the machine (owner) a part belongs to.
internal interface IOwnerIdComponent
{
    /// <summary>
    /// Compared with a SoundNode's ID to find the force parts of that machine.
    /// </summary>
    int GetOwnerId();
}
