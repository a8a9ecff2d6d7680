using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

namespace WebServices
{
	internal interface RemoteConfigRequest : IServiceRequest, IAnswerOnComplete<NamedCount> { }

	// The client configuration the web services hold: the latest build's name and number (operation 159: parameters 1 and 2).
	internal sealed class RemoteConfigService : MaintenanceAwareRequest<NamedCount>, RemoteConfigRequest
	{
		public RemoteConfigService() : base("strWebServicesError", "strUnableCheckVersion", 0) { }

		protected override byte GetOperationCode() { return 159; }

		protected override NamedCount ParseResponse(OperationResponse response)
		{
			return new NamedCount { Name = (string)response.Parameters[1], Value = (int)response.Parameters[2] };
		}
	}
}
