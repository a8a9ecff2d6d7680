/// <summary>
/// Creates a new ContextProvider on each call, and every one of them wraps the same SharedContext
/// given at construction.
/// </summary>
internal sealed class ContextProviderFactory : ProviderBase, IProviderFactory
{
    readonly SharedContext _context;

    public ContextProviderFactory(SharedContext context)
    {
        _context = context;
    }

    public Provider CreateProvider()
    {
        return new ContextProvider(_context);
    }
}
