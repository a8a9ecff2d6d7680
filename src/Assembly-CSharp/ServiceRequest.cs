/*
 * A service request whose answer on completion is CommunityData.
 */
using Svelto.ServiceLayer;

internal interface ServiceRequest : IServiceRequest, IAnswerOnComplete<CommunityData>
{
}
