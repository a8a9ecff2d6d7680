/*
 * A request answering a set of strings, served by GetFriendNamesRequest.
 */
using System.Collections.Generic;
using Svelto.ServiceLayer;

internal interface IPlayerListRequest : IServiceRequest, IAnswerOnComplete<HashSet<string>>
{
}
