using Authentication;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

namespace WebServices
{
	internal interface EmailCaptureRequest : IServiceRequest, IAnswerOnComplete { }

	// Sends the e-mail address the player gave at login, if any (operation 157, parameter 1).
	internal sealed class EmailCaptureService : PhotonRequestBase, EmailCaptureRequest
	{
		public EmailCaptureService() : base("strWebServicesError", "strUnableSendEmail", 0) { }

		protected override byte GetOperationCode() { return 157; }

		protected override OperationRequest CreateOperationRequest()
		{
			return new OperationRequest { Parameters = { { 1, User.Instance().Email } } };
		}
	}
}
