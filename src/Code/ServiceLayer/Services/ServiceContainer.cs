// Makes the scopes that screens subscribe to the social service's events from.
internal sealed class ServiceContainer
{
	public Provider CreateProvider()
	{
		return new Provider();
	}

	public Provider __nb0fff3d0c1127e789df6955c()
	{
		return CreateProvider();
	}
}
