/*
 * Inject stores a request that carries a queue name and returns the command itself. Execute then
 * shows the oldest notification waiting in that queue. Calling Execute before Inject dereferences
 * a null request.
 */
using Svelto.Command;
using Svelto.IoC;

// Shows the next notification waiting in the named queue.
internal sealed class ProcessNextPendingCommand : ICommand, IInjectableCommand<TimeSpanRequest>
{
	private TimeSpanRequest _request;

	[Inject]
	internal NotificationQueues Notifications { private get; set; }

	public ICommand Inject(TimeSpanRequest request)
	{
		_request = request;
		return this;
	}

	public void Execute()
	{
		Notifications.ShowNext(_request.QueueName);
	}
}

internal sealed class TimeSpanRequest
{
	public readonly string QueueName;

	public TimeSpanRequest(string queueName)
	{
		QueueName = queueName;
	}
}
