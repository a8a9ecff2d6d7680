/*
 * Fills a service request factory with relations from a request key type to the class that serves
 * it. A caller creates a request by its key, as CubeTypeLoader does with Create<CubeDataRequest>()
 * on the factory the main context binds as IServiceRequestFactory. Keys are interfaces, base
 * classes or the class itself. Where a relation has a third type argument and the key interface's
 * code is shown, that argument is the type the interface takes through IServiceRequest<T>:
 * IFetchUserIdRequest takes uint and is added with uint.
 */
using System;
using System.Collections.Generic;
using LobbyServiceLayer;
using Mothership.Garage.Thumbnail;
using SocialServiceLayer;
using SocialServiceLayer.Photon;
using Svelto.ServiceLayer;

// The service requests of the main context: each request interface and the class that answers it.
internal sealed class GameWebServicesRequestFactory : ServiceRequestFactory, IPlayerDataRequestFactory
{
	public GameWebServicesRequestFactory()
	{
		AddRelation<IClanInfoRequest, GetClanInfoRequest>();
		// The plain ServiceRequest base is itself a key, so asking for ServiceRequest yields a
		// GetSessionStatsRequest.
		AddRelation<ServiceRequest, GetSessionStatsRequest>();
		AddRelation<IServiceAnswerSink, SucceedingServiceRequest>();
		AddRelation<IStatsRequest, WeaponStatsRequest>();
		// The key CubeDataRequest maps to itself; CubeTypeLoader creates it to load the cube types
		// at start-up.
		AddRelation<CubeDataRequest, CubeDataRequest>();
		AddRelation<IPlayerStatsRequest, PlayerStatsRequest2>();
		AddRelation<ICubeRarityRequest, CubeRarityRequest>();
		AddRelation<IQuitterRequest, QuitterInfoRequest>();
		AddRelation<IConfigRequest, ConfigRequest>();
		AddRelation<IMatchDataRequest, MatchDataRequest>();
		AddRelation<SessionValidRequest, SessionValidRequest>();
		AddRelation<PurchaseRequest, PurchaseRequest>();
		AddRelation<LoginDataRequest, LoginDataRequest, string>();
		AddRelation<IPlayerDataOperationRequest, PlayerDataOperationRequest, FriendListResponse>();
		AddRelation<CrateFetchService, GetCratesRequest>();
		AddRelation<CrateSaveService, ConsumeCrateRequest, CrateNameRequest>();
		AddRelation<LoadPremiumDataRequest, PremiumDataRequest>();
		AddRelation<ReviewIdRequest, WebServices.ReviewIdService>();
		AddRelation<ReviewStatusRequest, ReviewStatusRequest>();
		AddRelation<LoadAvatarInfoRequest, LoadAvatarInfoRequest>();
		AddRelation<SetAvatarInfoRequest, SetAvatarInfoRequest, AvatarInfo>();
		AddRelation<UploadCustomAvatarRequest, UploadCustomAvatarRequest, byte[]>();
		// Served by the class that sends operation 93 and reads the stage from answer parameter 1.
		AddRelation<GetTutorialStageRequest, GetTutorialStageRequest>();
		AddRelation<SaveTutorialStageRequest, SaveTutorialStageRequest, SaveTutorialStageData>();
		AddRelation<ResetTutorialRobotRequest, ResetTutorialRobotRequest, ResetTutorialRobotData>();
		AddRelation<ResetTutorialInventoryRequest, ResetTutorialInventoryRequest>();
		AddRelation<CompleteTutorialRequest, CompleteTutorialRequest>();
		// IPlayerLevelRequest takes an int through IServiceRequest<int>, matching the int given
		// here, and answers PlayerLevelData.
		AddRelation<IPlayerLevelRequest, GetPlayerLevelRequest, int>();
		AddRelation<SaveRequest, UpdateProfileRequest, SaveData>();
		AddRelation<SlotRequest2, SlotRequest2, SlotRequestData>();
		AddRelation<LoadWeaponOrderRequest, LoadWeaponOrderRequest, uint?>();
		AddRelation<SaveWeaponOrderRequest, SaveWeaponOrderRequest, SlotWeaponOrder>();
		AddRelation<ThumbnailRequest, ThumbnailRequest, ThumbnailData>();
		AddRelation<LoadThumbnailRequest, LoadThumbnailRequest, ThumbnailData>();
		// IInventoryRequest is also a Svelto task, so what Create returns for it can run as an
		// ITask.
		AddRelation<IInventoryRequest, GetInventoryRequest>();
		AddRelation<IPreviousBattleRequest, PreviousBattlesRequest, string>();
		AddRelation<IFetchUserIdRequest, FetchUserIdRequest, uint>();
		// The key answers AuthResult and takes a string, the same string given here.
		AddRelation<IRequestDone, PhotonAuthRequest, string>();
		AddRelation<IClanLogoRequest, ClanLogoRequest, IDictionary<string, ClanInfo>>();
		AddRelation<IBoolValueRequest, BoolValueRequest>();
		AddRelation<ICubeCountsRequest, CubeCountsRequest>();
		AddRelation<IIntValueRequest, IntValueRequest>();
		AddRelation<IPreloadRequest, PreloadRequest>();
		AddRelation<ISlotRequest, SlotRequest>();
		AddRelation<ISaveFileRequest, SaveFileRequest, byte[]>();
		AddRelation<IPlayerDataRequest, PlayerDataRequest>();
		AddRelation<ServerTimeRequest, ServerTimeRequest2>();
		AddRelation<ISavedScreenshotRequest, SucceedAnswerRequest>();
		AddRelation<IPlayerStatusRequest, PlayerStatusRequest>();
		// IUploadLoadoutRequest declares no answer type, only its ProfileData2 parameter, which is
		// also the third argument.
		AddRelation<IUploadLoadoutRequest, UploadLoadoutRequest, ProfileData2>();
		// GetFriendNamesRequest answers a HashSet of strings through IPlayerListRequest.
		AddRelation<IPlayerListRequest, GetFriendNamesRequest>();
		AddRelation<IFriendsDataRequest, FriendIdsRequest>();
		AddRelation<IMemberRequest, ProfileRequest, string>();
		AddRelation<IVoidServiceRequest, FetchPlayerFlagsRequest>();
		AddRelation<INameRequest, PlayerNameRequest>();
		AddRelation<ICommunityFeedRequest, CommunityFeedRequest, SearchFilterState>();
		AddRelation<EarningsQuery, EarningsQueryRequest>();
		AddRelation<EarningsRequest, CollectEarningsRequest>();
		AddRelation<RobotLoadRequest, LoadRobotRequest, int>();
		AddRelation<FeatureRequest, FeatureRobotRequest, int>();
		AddRelation<HideFeatureRequest, HideFeaturedRobotRequest, int>();
		AddRelation<RestoreFeatureRequest, RestoreFeaturedRobotRequest, int>();
		AddRelation<ReportAbuseRequest, ReportRobotRequest, ReportAbuseData>();
		AddRelation<IRobotPurchaseRequest, RobotPurchaseRequest, TransactionRequest>();
		AddRelation<StartGameRequest, StartGameRequest, bool>();
		AddRelation<LoadPlayerDataDependencyOperation, LoadPlayerDataDependencyRequest>();
		// This is separate from the IPlayerStatsRequest relation above, which is served by
		// PlayerStatsRequest2; asking for the class PlayerStatsRequest gives that class.
		AddRelation<PlayerStatsRequest, PlayerStatsRequest>();
		AddRelation<GetValueRequest, GetValueRequest>();
		AddRelation<GetOverclockerLevelDataRequest, GetOverclockerLevelDataRequest>();
		AddRelation<AutoRegenSettingsRequest, AutoRegenSettingsRequest>();
		AddRelation<GetFSMWeaponStateRequest, GetFSMWeaponStateRequest>();
		AddRelation<GetGravityStasisInfoRequest, GetGravityStasisInfoRequest>();
		AddRelation<SyncGameServiceRequest, SyncGameServiceRequest>();
	}
}
