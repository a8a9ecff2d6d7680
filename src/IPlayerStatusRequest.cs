/*
 * A service request answering a PartState, served by PlayerStatusRequest.
 */
using Svelto.ServiceLayer;

internal interface IPlayerStatusRequest : IServiceRequest, IAnswerOnComplete<PartState>
{
}
