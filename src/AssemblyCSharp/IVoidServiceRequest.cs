/*
 * Service request contract that completes with ItemFlags and has a call that clears cached flags.
 */
using Svelto.ServiceLayer;

internal interface IVoidServiceRequest : IServiceRequest, IAnswerOnComplete<ItemFlags>
{
    void ClearCachedFlags();
}
