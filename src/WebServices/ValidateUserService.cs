using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

namespace WebServices
{
	internal interface ValidateUserRequest : IServiceRequest, IAnswerOnComplete<ValidateUserResponse> { }

	// The account entries the server validated, and whether analytics are on for the player.
	internal sealed class ValidateUserResponse
	{
		public int FirstEntry, SecondEntry, ThirdEntry, FourthEntry, FifthEntry, SixthEntry;
		public bool AnalyticsEnabled;
	}

	// Operation 155: the six entries in parameters 1 to 6, the analytics switch in 7.
	internal sealed class ValidateUserService : MaintenanceAwareRequest<ValidateUserResponse>, ValidateUserRequest
	{
		public ValidateUserService() : base("strWebServicesError", "strUnableValidateUser", 0) { }

		protected override byte GetOperationCode() { return 155; }

		protected override ValidateUserResponse ParseResponse(OperationResponse response)
		{
			return new ValidateUserResponse
			{
				FirstEntry = (int)response.Parameters[1], SecondEntry = (int)response.Parameters[2], ThirdEntry = (int)response.Parameters[3],
				FourthEntry = (int)response.Parameters[4], FifthEntry = (int)response.Parameters[5], SixthEntry = (int)response.Parameters[6],
				AnalyticsEnabled = (bool)response.Parameters[7]
			};
		}
	}
}
