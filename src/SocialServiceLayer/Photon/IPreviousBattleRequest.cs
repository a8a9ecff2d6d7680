/*
 * A service request that takes a string and answers with GetNewPreviousBattleRequestData when it
 * completes.
 */
using Svelto.ServiceLayer;

namespace SocialServiceLayer.Photon
{
	internal interface IPreviousBattleRequest : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<GetNewPreviousBattleRequestData>
	{
	}
}
