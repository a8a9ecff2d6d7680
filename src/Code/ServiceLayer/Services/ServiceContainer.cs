// Makes the scopes that screens subscribe to the social service's events from.
internal sealed class ServiceContainer
{
	public Provider CreateProvider()
	{
		return new Provider();
	}
}
