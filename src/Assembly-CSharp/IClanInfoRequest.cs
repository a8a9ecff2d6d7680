/*
 * A service request that runs as a task and answers with ClanInfo.
 */
using SocialServiceLayer;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface IClanInfoRequest : IServiceRequest, IAnswerOnComplete<ClanInfo>, ITask
{
}
