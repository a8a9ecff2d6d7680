using Svelto.ServiceLayer;

namespace WebServices
{
	internal interface PlayerSetupRequest : IServiceRequest, IAnswerOnComplete { }

	// Has the web services set up the player's data for the session (operation 156); the answer is their acknowledgement.
	internal sealed class PlayerSetupService : PhotonRequestBase, PlayerSetupRequest
	{
		public PlayerSetupService() : base("strWebServicesError", "strUnableSetUpPlayer", 0) { }

		protected override byte GetOperationCode() { return 156; }
	}
}
