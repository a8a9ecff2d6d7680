/// <summary>
/// A Provider that keeps the shared context passed at construction.
/// </summary>
internal sealed class ContextProvider : Provider
{
	private readonly SharedContext _context;

	public ContextProvider(SharedContext context)
	{
		_context = context;
	}
}
