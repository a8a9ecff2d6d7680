/*
 * A service request that answers synchronously from the cached FriendsData.FriendIds set.
 * SetAnswer must be called before Execute, because Execute calls succeed on the stored answer.
 */
using Svelto.ServiceLayer;
using System.Collections.Generic;

internal sealed class FriendIdsRequest : IServiceRequest, IAnswerOnComplete<HashSet<uint>>, IFriendsDataRequest
{
    private IServiceAnswer<HashSet<uint>> _answer;

    public void Execute()
    {
        if (FriendsData.FriendIds == null)
        {
            // If the ids have not been loaded yet, this throws instead of reporting failure
            // through the answer.
            throw new System.Exception(StringLookup.Get(-1237759073));
        }
        _answer.succeed(FriendsData.FriendIds);
    }

    public IServiceRequest SetAnswer(IServiceAnswer<HashSet<uint>> answer)
    {
        _answer = answer;
        return this;
    }
}
