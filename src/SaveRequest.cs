/*
 * Declares a service request that yields SaveData and answers once it completes.
 */
using Svelto.ServiceLayer;

internal interface SaveRequest : IServiceRequest, IServiceRequest<SaveData>, IAnswerOnComplete
{
}
