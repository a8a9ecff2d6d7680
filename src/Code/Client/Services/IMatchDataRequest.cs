/*
 * A service request that answers with battle session info on completion.
 */
using Svelto.ServiceLayer;

internal interface IMatchDataRequest : IServiceRequest, IAnswerOnComplete<BattleSessionInfo>
{
}
