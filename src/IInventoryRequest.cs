/*
 * A service request that is also a task, answering InventoryData; served by GetInventoryRequest.
 */
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface IInventoryRequest : IServiceRequest, IAnswerOnComplete<InventoryData>, ITask
{
}
