using System;
using Svelto.ServiceLayer;
using Svelto.Tasks;

/// <summary>
/// The server's time, as a request that also runs as a task.
/// </summary>
internal interface ServerTimeRequest : IServiceRequest, IAnswerOnComplete<DateTime>, ITask
{
	// One Execute for both the service request and the task.
	new void Execute();
}
