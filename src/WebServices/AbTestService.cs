/*
 * CheckGameVersion runs this request before the remote config request and stores its answer in
 * ABTest.AbGroupName.
 */
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

namespace WebServices
{
	internal interface AbTestRequest : IServiceRequest, IAnswerOnComplete<string> { }

	// The A/B test group the player is in, or null (operation 160, parameter 1).
	internal sealed class AbTestService : MaintenanceAwareRequest<string>, AbTestRequest
	{
		public AbTestService() : base("strWebServicesError", "strUnableCheckVersion", 0) { }

		protected override byte GetOperationCode() { return 160; }

		protected override string ParseResponse(OperationResponse response)
		{
			// A value in parameter 1 that is not a string makes this cast throw.
			return (string)response[1];
		}
	}

	internal static class ABTest
	{
		public static string AbGroupName;
	}
}
