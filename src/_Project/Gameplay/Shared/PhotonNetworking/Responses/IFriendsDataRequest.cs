/*
 * A service request answered with a set of unsigned integers.
 */
using System.Collections.Generic;
using Svelto.ServiceLayer;

internal interface IFriendsDataRequest : IServiceRequest, IAnswerOnComplete<HashSet<uint>>
{
}
