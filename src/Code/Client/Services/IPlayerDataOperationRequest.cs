/*
 * A service request that takes a FriendListResponse as its parameter.
 */
using Svelto.ServiceLayer;

internal interface IPlayerDataOperationRequest : IServiceRequest, IServiceRequest<FriendListResponse>
{
}
