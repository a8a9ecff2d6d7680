/*
 * Maps each request type used during login to the service class that handles it, so Login can
 * build requests by type through Create. The EacValidationRequest relation also takes a byte[]
 * argument, which matches Login passing the anti-cheat user token when it creates that request.
 */
using Svelto.ServiceLayer;
using WebServices;

namespace Login
{
	public class LoginWebservicesRequestFactory : ServiceRequestFactory
	{
		public LoginWebservicesRequestFactory()
		{
			base.AddRelation<MaintenanceModeRequest, MaintenanceModeService>();
			base.AddRelation<QualityLevelRequest, QualityLevelService>();
			base.AddRelation<ValidateUserRequest, ValidateUserService>();
			base.AddRelation<EacValidationRequest, EacValidationService, byte[]>();
			base.AddRelation<RemoteConfigRequest, RemoteConfigService>();
			base.AddRelation<IVoidServiceRequest, FetchPlayerFlagsRequest>();
			base.AddRelation<AbTestRequest, AbTestService>();
			base.AddRelation<ServerTimeRequest, ServerTimeRequest2>();
			base.AddRelation<ReviewIdRequest, ReviewIdService>();
			base.AddRelation<PlayerSetupRequest, PlayerSetupService>();
			base.AddRelation<EmailCaptureRequest, EmailCaptureService>();
			base.AddRelation<PlayerLevelRequest, PlayerLevelService>();
		}
	}
}
