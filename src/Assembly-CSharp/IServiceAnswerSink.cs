/*
 * A service request whose answer on completion is a ServiceReply.
 */
using Svelto.ServiceLayer;

internal interface IServiceAnswerSink : IServiceRequest, IAnswerOnComplete<ServiceReply>
{
}
