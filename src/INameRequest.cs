/*
 * A service request answering a string, served by PlayerNameRequest.
 */
using Svelto.ServiceLayer;

internal interface INameRequest : IServiceRequest, IAnswerOnComplete<string>
{
}
