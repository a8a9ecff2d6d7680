// How health comes back by itself: the wait after a hit and the time to full health, in seconds.
internal sealed class AutoRegenHealthSettingsData
{
	public readonly float secondsToWaitForHeal;
	public readonly float secondsToFullHeal;

	/// <summary>
	/// Both values are kept as given, and nothing here checks their range.
	/// </summary>
	public AutoRegenHealthSettingsData(float secondsToWaitForHeal, float secondsToFullHeal)
	{
		this.secondsToWaitForHeal = secondsToWaitForHeal;
		this.secondsToFullHeal = secondsToFullHeal;
	}
}
