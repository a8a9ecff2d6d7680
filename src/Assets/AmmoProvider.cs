// Numbers the shots the local client reports.
internal sealed class AmmoProvider
{
	private int _lastShot;

	public int NextShotId()
	{
		// Ids start at 1 and rise by one per shot. Past int.MaxValue an unchecked increment wraps
		// to negative ids.
		return ++_lastShot;
	}
}
