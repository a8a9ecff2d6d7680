/*
 * A service request answering with an IntValueResponse, whose cached value can be cleared.
 */
using Svelto.ServiceLayer;

internal interface IIntValueRequest : IServiceRequest, IAnswerOnComplete<IntValueResponse>
{
	void ClearCachedValue();
}
