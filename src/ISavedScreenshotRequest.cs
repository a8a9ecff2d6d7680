/*
 * A service request answering a RequestResult, served by SucceedAnswerRequest.
 */
using Svelto.ServiceLayer;

internal interface ISavedScreenshotRequest : IServiceRequest, IAnswerOnComplete<RequestResult>
{
}
