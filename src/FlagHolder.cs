/// <summary>
/// Wraps one bool in a class so holders share and change it by reference.
/// </summary>
internal sealed class FlagHolder
{
	internal bool Enabled;

	internal FlagHolder(bool enabled)
	{
		Enabled = enabled;
	}
}
