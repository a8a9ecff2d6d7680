/*
 * Maps a subclass's event code to the integer code it handles.
 */
using SinglePlayerServiceLayer.Photon;

internal abstract class PlayerEventHandler<T> : WeakActionPublisher<T>
{
	public abstract SinglePlayerEventCode GetEventCode();

	protected PlayerEventHandler()
	{
	}

	public override int GetHandledEventCode()
	{
		// The byte cast keeps only the low eight bits, so a code of 300 would come back as 44.
		return (byte)GetEventCode();
	}
}
