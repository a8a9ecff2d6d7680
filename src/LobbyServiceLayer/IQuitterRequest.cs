/*
 * A service request answering QuitterInfo, served by QuitterInfoRequest.
 */
using Svelto.ServiceLayer;

namespace LobbyServiceLayer
{
	internal interface IQuitterRequest : IServiceRequest, IAnswerOnComplete<QuitterInfo>
	{
	}
}
