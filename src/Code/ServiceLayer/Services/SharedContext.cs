/// <summary>
/// Empty sealed class; ContextProvider keeps an instance of it.
/// </summary>
internal sealed class SharedContext
{
}
