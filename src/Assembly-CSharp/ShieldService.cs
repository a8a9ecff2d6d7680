// The shield display's target: the entity whose shield is followed.
internal sealed class ShieldService
{
	internal uint targetId;

	public void Apply(uint id)
	{
		targetId = id;
	}
}
