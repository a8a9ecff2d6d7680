/*
 * Subclasses supply a SinglePlayerEventCode, and EventCode casts it to byte, keeping only its low
 * eight bits, before widening it to int.
 */
using SinglePlayerServiceLayer.Photon;

abstract class PhotonEventCodeBase<T0, T1>
{
    protected PhotonEventCodeBase()
    {
    }

    public abstract SinglePlayerEventCode GetEventCode();

    public int EventCode
    {
        get
        {
            return (byte)GetEventCode();
        }
    }
}
