/*
 * Inject stores the dependencies and returns the command itself, so Execute can follow in the same
 * chain and copy them into SessionState.
 */
using Svelto.Command;
using Svelto.DataStructures;

// Keeps the players' data for the session.
internal sealed class CachePlayerDataDependenciesCommand : ICommand, IInjectableCommand<ReadOnlyDictionary<string, PlayerDataDependency>>
{
	ReadOnlyDictionary<string, PlayerDataDependency> dependencies;

	public ICommand Inject(ReadOnlyDictionary<string, PlayerDataDependency> playerDependencies)
	{
		dependencies = playerDependencies;
		return this;
	}

	public void Execute()
	{
		SessionState.PlayerDependencies = dependencies;
	}
}
