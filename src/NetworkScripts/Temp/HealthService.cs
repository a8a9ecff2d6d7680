// The health display's target: the entity whose health is followed.
internal class HealthService
{
	internal uint targetId;

	public void Apply(uint id)
	{
		targetId = id;
	}
}
