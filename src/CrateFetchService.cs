/*
 * Combines the crate-list request, answer and task contracts and adds BeginExecute.
 */
using System.Collections.Generic;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface CrateFetchService : IServiceRequest, IAnswerOnComplete<List<CrateData>>, ITask
{
	void BeginExecute();
}
