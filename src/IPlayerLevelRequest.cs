/*
 * A request taking an int and answering PlayerLevelData; served by GetPlayerLevelRequest.
 */
using Svelto.ServiceLayer;

internal interface IPlayerLevelRequest : IServiceRequest, IServiceRequest<int>, IAnswerOnComplete<PlayerLevelData>
{
}
