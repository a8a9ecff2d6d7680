// Numbers the shots the local client reports.
internal sealed class AmmoProvider
{
	private int _lastShot;

	public int xjq()
	{
		return ++_lastShot;
	}
}
