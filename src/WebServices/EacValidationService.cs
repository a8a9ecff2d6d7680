/*
 * Inject keeps the user token, which CreateOperationRequest sends as parameter 1, so Inject must
 * be called before the request is built.
 */
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

namespace WebServices
{
	internal interface EacValidationRequest : IServiceRequest, IServiceRequest<byte[]>, IAnswerOnComplete { }

	// Has the web services validate the anti-cheat client's user token (operation 150); their anti-cheat error quits the game.
	internal sealed class EacValidationService : MaintenanceAwareRequest<OperationResponse>, EacValidationRequest
	{
		byte[] userToken;

		public EacValidationService() : base("strWebServicesError", "strUnableValidateAntiCheat", 0) { }

		public void Inject(byte[] token) { userToken = token; }

		protected override byte GetOperationCode() { return 150; }

		protected override OperationRequest CreateOperationRequest()
		{
			return new OperationRequest { Parameters = { { 1, userToken } } };
		}

		protected override OperationResponse ParseResponse(OperationResponse response) { return response; }

		public IServiceRequest SetAnswer(IServiceAnswer answer)
		{
			// Adapts a parameterless answer: on success the response is dropped and succeed is
			// called, and failures go to answer.failed unchanged.
			return SetAnswer(new ServiceAnswer<OperationResponse>(delegate { answer.succeed(); }, answer.failed));
		}
	}
}
