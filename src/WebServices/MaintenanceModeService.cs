using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

namespace WebServices
{
	internal interface MaintenanceModeRequest : IServiceRequest, IAnswerOnComplete<PlayerStatus> { }

	// Whether the servers are in maintenance, and the text to show then (operation 152: parameters 1 and 2).
	internal sealed class MaintenanceModeService : MaintenanceAwareRequest<PlayerStatus>, MaintenanceModeRequest
	{
		public MaintenanceModeService() : base("strWebServicesError", "strUnableCheckServerStatus", 0) { }

		protected override byte GetOperationCode() { return 152; }

		protected override PlayerStatus ParseResponse(OperationResponse response)
		{
			return new PlayerStatus((bool)response.Parameters[1], (string)response.Parameters[2]);
		}
	}
}
