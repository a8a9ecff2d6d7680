/*
 * A service request taking a uint and answering a uint, served by FetchUserIdRequest.
 */
using Svelto.ServiceLayer;

internal interface IFetchUserIdRequest : IServiceRequest, IServiceRequest<uint>, IAnswerOnComplete<uint>
{
}
