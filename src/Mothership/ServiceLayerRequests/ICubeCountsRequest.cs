/*
 * A service request answering with a read-only map from cube type to a uint count.
 */
using Svelto.DataStructures;
using Svelto.ServiceLayer;

internal interface ICubeCountsRequest : IServiceRequest, IAnswerOnComplete<ReadOnlyDictionary<CubeTypeID, uint>>
{
}
