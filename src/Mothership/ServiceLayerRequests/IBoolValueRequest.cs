/*
 * A service request that answers with a bool when it completes.
 */
using Svelto.ServiceLayer;

internal interface IBoolValueRequest : IServiceRequest, IAnswerOnComplete<bool>
{
}
