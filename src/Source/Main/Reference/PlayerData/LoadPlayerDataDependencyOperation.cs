using System;
using Svelto.Tasks;

// The player-data request run as a task among others: done once answered or failed.
internal interface LoadPlayerDataDependencyOperation : IPlayerDataRequest, ITask
{
}

internal sealed class LoadPlayerDataDependencyRequest : PlayerDataRequest, LoadPlayerDataDependencyOperation
{
	public bool isDone { get; private set; }

	protected override void OnSucceeded()
	{
		base.OnSucceeded();
		isDone = true;
	}

	protected override void OnFailed(Exception exception)
	{
		base.OnFailed(exception);
		isDone = true;
	}
}
