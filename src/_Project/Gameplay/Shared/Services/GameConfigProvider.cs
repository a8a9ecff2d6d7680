/// <summary>
/// Hands callers the registry held by the shared service locator instance.
/// </summary>
internal sealed class GameConfigProvider
{
    public DefaultServiceRegistry GetGameConfig()
    {
        return ServiceLocatorHolder.GetInstance().GetRegistry();
    }
}
