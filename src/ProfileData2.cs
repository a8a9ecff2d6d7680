/// <summary>
/// Three public integer fields, each zero until it is set.
/// </summary>
internal sealed class ProfileData2
{
	public int ffo;
	public int ffp;
	public int ffq;
}
