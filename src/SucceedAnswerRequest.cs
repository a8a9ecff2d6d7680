/*
 * Reports the saved friends data through a success callback. Execute snapshots the data and its
 * "new" flag, then clears the flag. Only the first call after new data is saved reports it as new.
 */
using Svelto.ServiceLayer;

sealed class SucceedAnswerRequest : IServiceRequest, IAnswerOnComplete<RequestResult>, ISavedScreenshotRequest
{
    IServiceAnswer<RequestResult> _sa;
    
    public SucceedAnswerRequest()
    {
        
    }

    public void Execute()
    {
        var requestResult = new RequestResult(FriendsData.SavedData, FriendsData.IsSavedDataNew);
        FriendsData.IsSavedDataNew = false;
        // Calling with no answer set, or with no success handler, still clears the flag.
        if (_sa != null && _sa.succeed != null)
            _sa.succeed(requestResult);
    }

    public IServiceRequest SetAnswer(IServiceAnswer<RequestResult> onComplete)
    {
        _sa = onComplete;
        return this;
    }
}
