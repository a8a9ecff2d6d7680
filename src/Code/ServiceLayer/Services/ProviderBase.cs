/// <summary>
/// Empty abstract base class; it cannot be instantiated by itself.
/// </summary>
internal abstract class ProviderBase
{
}
