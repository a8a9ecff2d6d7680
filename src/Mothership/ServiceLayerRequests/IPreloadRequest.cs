/*
 * A service request that answers with a ProgressResponse holding a float value.
 */
using Svelto.ServiceLayer;

internal interface IPreloadRequest : IServiceRequest, IAnswerOnComplete<ProgressResponse>
{
}
