using Svelto.ServiceLayer;

namespace WebServices
{
	internal interface PlayerLevelRequest : IServiceRequest, IAnswerOnComplete { }

	// Has the web services validate the player's level before the game loads (operation 158); the answer is their acknowledgement.
	internal sealed class PlayerLevelService : PhotonRequestBase, PlayerLevelRequest
	{
		public PlayerLevelService() : base("strWebServicesError", "strUnableLoadPlayerLevel", 0) { }

		protected override byte GetOperationCode() { return 158; }
	}
}
