/// <summary>
/// Packs and reads robot layouts, matches Photon operation requests to their responses, and drives
/// the community robot shop. RobotLayout writes per-part positions, scales, flags and target types
/// to compact bytes, and reads them back in the same order. OperationSession tags each request with
/// a GUID and passes only the reply carrying that GUID to its handler. RobotShopPresenter receives
/// its services by injection and starts the community-data and rarity requests once injection ends.
/// It needs both views bound before the shop opens, and it pages the feed from page 1 on each
/// opening; most robot actions target currentIndex. SessionCommand restarts a session and activates
/// a menu.
/// </summary>
internal sealed class RobotLayout : SerializableData
{
	/// <summary>
	/// Number of serialized parts. It is stored in one byte, so only values 0 to 255 survive a
	/// round trip.
	/// </summary>
	public int PartCount;
	/// <summary>
	/// Written and read as a single byte next to PartCount. No per-part data in this class depends
	/// on it.
	/// </summary>
	public int SecondaryCount;
	/// <summary>
	/// The five lists are parallel: index i of each one describes the same part. Serialize reads
	/// the first PartCount entries of every list, so each list must hold at least that many.
	/// </summary>
	public Svelto.DataStructures.FasterList<UnityEngine.Vector3> Positions = new Svelto.DataStructures.FasterList<UnityEngine.Vector3>();
	public Svelto.DataStructures.FasterList<UnityEngine.Vector3> Scales = new Svelto.DataStructures.FasterList<UnityEngine.Vector3>();
	public Svelto.DataStructures.FasterList<bool> IsLocked = new Svelto.DataStructures.FasterList<bool>();
	public Svelto.DataStructures.FasterList<bool> IsVisible = new Svelto.DataStructures.FasterList<bool>();
	public Svelto.DataStructures.FasterList<Simulation.Hardware.Weapons.TargetType> TargetTypes = new Svelto.DataStructures.FasterList<Simulation.Hardware.Weapons.TargetType>();
	/// <summary>
	/// Defaults to the not-a-weapon category and size. Only these two enum values are stored, as
	/// 32-bit integers at the end of the data.
	/// </summary>
	public ItemDescriptor Descriptor = new ItemDescriptorImpl(ItemCategory.NotAWeapon, ItemSize.NotAWeapon);
	public float Weight;
	public RobotLayout()
	{
	}
	public RobotLayout(byte[] data)
		: base(data)
	{
	}
	/// <summary>
	/// Assigns the caller's list instances directly instead of filling the existing ones.
	/// </summary>
	public void SetData(int partCount, int secondaryCount, ItemDescriptor descriptor, Svelto.DataStructures.FasterList<UnityEngine.Vector3> positions, Svelto.DataStructures.FasterList<UnityEngine.Vector3> scales, Svelto.DataStructures.FasterList<bool> isLocked, Svelto.DataStructures.FasterList<bool> isVisible, float weight, Svelto.DataStructures.FasterList<Simulation.Hardware.Weapons.TargetType> targetTypes)
	{
		PartCount = partCount;
		SecondaryCount = secondaryCount;
		Positions = positions;
		Scales = scales;
		IsLocked = isLocked;
		IsVisible = isVisible;
		TargetTypes = targetTypes;
		Descriptor = descriptor;
		Weight = weight;
	}
	/// <summary>
	/// Layout: byte PartCount, byte SecondaryCount, then per part six compressed components
	/// (position xyz, scale xyz), a flags byte and a target-type byte. After the parts come Weight
	/// as a float and the descriptor's category and size as 32-bit ints. Deserialize reads in
	/// exactly this order, so any change must be made in both methods.
	/// </summary>
	public override byte[] Serialize()
	{
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		try
		{
			System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(memoryStream);
			try
			{
				binaryWriter.Write((byte)PartCount);
				binaryWriter.Write((byte)SecondaryCount);
				for (int index = 0; index < PartCount; index++)
				{
					// Position and scale use different packing modes. Deserialize must decode each
					// component with the same mode it was encoded with.
					binaryWriter.Write(BinarySerializer.CompressFloat(Positions[index].x, BinarySerializer.PackingMode.Position));
					binaryWriter.Write(BinarySerializer.CompressFloat(Positions[index].y, BinarySerializer.PackingMode.Position));
					binaryWriter.Write(BinarySerializer.CompressFloat(Positions[index].z, BinarySerializer.PackingMode.Position));
					binaryWriter.Write(BinarySerializer.CompressFloat(Scales[index].x, BinarySerializer.PackingMode.Scale));
					binaryWriter.Write(BinarySerializer.CompressFloat(Scales[index].y, BinarySerializer.PackingMode.Scale));
					binaryWriter.Write(BinarySerializer.CompressFloat(Scales[index].z, BinarySerializer.PackingMode.Scale));
					// Bit 0 holds visibility and bit 1 the lock state. A visible, locked part
					// gives 1 | 2 = 3; a hidden, unlocked one gives 0.
					byte flags = 0;
					flags |= (byte)(IsVisible[index] ? 1 : 0);
					flags |= (byte)((IsLocked[index] ? 1 : 0) << 1);
					memoryStream.WriteByte(flags);
					// The target type is cut to one byte, so only enum values up to 255
					// round-trip.
					binaryWriter.Write((byte)TargetTypes[index]);
				}
				// Weight is the only value stored uncompressed, as a full 4-byte float.
				binaryWriter.Write(Weight);
				binaryWriter.Write((int)Descriptor.itemCategory);
				binaryWriter.Write((int)Descriptor.itemSize);
				return memoryStream.ToArray();
			}
			finally
			{
				binaryWriter.Dispose();
			}
		}
		finally
		{
			memoryStream.Dispose();
		}
	}
	/// <summary>
	/// Each compressed component is read back as a 16-bit value. Entries are appended to the
	/// existing lists, so a fresh instance ends up with lists of exactly PartCount items. Data
	/// shorter than the header promises makes the reader throw at the end of the stream.
	/// </summary>
	public override void Deserialize(byte[] data)
	{
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(data);
		try
		{
			System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(memoryStream);
			try
			{
				PartCount = binaryReader.ReadByte();
				SecondaryCount = binaryReader.ReadByte();
				// The counter runs downward but is never used as an index. Parts are appended in
				// stream order, so list order matches the order Serialize wrote them.
				for (int index = PartCount - 1; index >= 0; index--)
				{
					UnityEngine.Vector3 position = UnityEngine.Vector3.zero;
					UnityEngine.Vector3 scale = UnityEngine.Vector3.zero;
					position.x = BinarySerializer.DecompressFloat(binaryReader.ReadInt16(), BinarySerializer.PackingMode.Position);
					position.y = BinarySerializer.DecompressFloat(binaryReader.ReadInt16(), BinarySerializer.PackingMode.Position);
					position.z = BinarySerializer.DecompressFloat(binaryReader.ReadInt16(), BinarySerializer.PackingMode.Position);
					scale.x = BinarySerializer.DecompressFloat(binaryReader.ReadInt16(), BinarySerializer.PackingMode.Scale);
					scale.y = BinarySerializer.DecompressFloat(binaryReader.ReadInt16(), BinarySerializer.PackingMode.Scale);
					scale.z = BinarySerializer.DecompressFloat(binaryReader.ReadInt16(), BinarySerializer.PackingMode.Scale);
					byte flags = binaryReader.ReadByte();
					bool isVisible = (flags & 1) != 0;
					// Shifting and then masking recovers bit 1. Flags 3 gives visible and locked;
					// flags 2 gives hidden and locked.
					bool isLocked = (flags >> 1 & 1) != 0;
					Simulation.Hardware.Weapons.TargetType targetType = (Simulation.Hardware.Weapons.TargetType)binaryReader.ReadByte();
					Positions.Add(position);
					Scales.Add(scale);
					IsVisible.Add(isVisible);
					IsLocked.Add(isLocked);
					TargetTypes.Add(targetType);
				}
				Weight = binaryReader.ReadSingle();
				// Sets the fields on the existing Descriptor object rather than creating a new
				// one.
				Descriptor.itemCategory = (ItemCategory)binaryReader.ReadInt32();
				Descriptor.itemSize = (ItemSize)binaryReader.ReadInt32();
			}
			finally
			{
				binaryReader.Dispose();
			}
		}
		finally
		{
			memoryStream.Dispose();
		}
	}
}
/// <summary>
/// Value type grouping an active flag, a slot number and a highlight flag, with no behaviour of its
/// own.
/// </summary>
internal struct PartState
{
	public bool IsActive;
	public int Slot;
	public bool IsHighlighted;
	public PartState(bool isActive, int slot, bool isHighlighted)
	{
		IsActive = isActive;
		Slot = slot;
		IsHighlighted = isHighlighted;
	}
}
/// <summary>
/// Wraps one operation. The constructor fixes a GUID string as the request id. SendRequest builds
/// the request through the handler and adds that id under parameter key 0, and HandleResponse looks
/// for the same key in replies. SetPeer must be called before SendRequest, since Peer is used
/// without a check.
/// </summary>
internal sealed class OperationSession
{
	protected PhotonPeer2 Peer;
	private IPhotonOperationHandler handler;
	private string requestId;
	public OperationSession(IPhotonOperationHandler operationHandler)
	{
		requestId = System.Guid.NewGuid().ToString();
		handler = operationHandler;
	}
	public string GetRequestId()
	{
		return requestId;
	}
	public void SetPeer(PhotonPeer2 peer)
	{
		Peer = peer;
	}
	/// <summary>
	/// Forwards the success flag and the exception unchanged to the handler's OnCompleted.
	/// </summary>
	public void OnFailed(bool succeeded, System.Exception exception)
	{
		handler.OnCompleted(succeeded, exception);
	}
	/// <summary>
	/// Any status change from the peer triggers a fresh send of the request with the same id,
	/// whatever the arguments hold.
	/// </summary>
	public void OnStatusChanged(object sender, object args)
	{
		SendRequest();
	}
	public void SendRequest()
	{
		ExitGames.Client.Photon.OperationRequest operationRequest = handler.CreateOperationRequest();
		operationRequest.Parameters.Add(0, requestId);
		// When SendOperation returns false, the failure is passed to the handler as an exception
		// instead of being thrown.
		if (!Peer.SendOperation(operationRequest, handler.IsOperationPending()))
		{
			handler.OnException(new System.Exception(StringLookup.Get(-1237750777)));
		}
	}
	/// <summary>
	/// Parameter 0 of the response must be a string, or the cast throws. Responses carrying another
	/// id pass through untouched. On a match, the handler receives the response and the session
	/// then drops its reference to it.
	/// </summary>
	public void HandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		string responseId = (string)response.Parameters[0];
		if (requestId == responseId)
		{
			handler.OnOperationResponse(response);
			handler = null;
		}
	}
}
internal sealed partial class RobotShopPresenter : Svelto.ES.Legacy.IComponent, Svelto.IoC.IDependenciesInjectedListener, IPresenterView, IInputReceiver
{
	/// <summary>
	/// Robots gathered from all pages fetched since the last reset; currentIndex indexes into this
	/// list.
	/// </summary>
	private Wintellect.PowerCollections.BigList<RobotEntry> robots;
	/// <summary>
	/// Replaced together with robots on every reset.
	/// </summary>
	private Wintellect.PowerCollections.Set<int> loadedRobotIds;
	/// <summary>
	/// Cleared on every reset.
	/// </summary>
	private bool hasReachedEnd;
	/// <summary>
	/// Index in robots of the robot last previewed. Featuring, reporting, removal, buying from the
	/// model view and next/previous navigation all read it.
	/// </summary>
	private int currentIndex;
	/// <summary>
	/// Paging and filter values sent with every feed load. ResetAndLoad sets page 1 and page size
	/// 50, and ShowMore advances the page.
	/// </summary>
	private SearchFilterState searchFilter = new SearchFilterState();
	private Mothership.RobotShopCommunityListView communityView;
	private Mothership.RobotShopModelView modelView;
	private RobotEntry selectedRobot;
	/// <summary>
	/// Ordered CPU categories from the community data. OnSearchParametersUpdated uses a category's
	/// limit as the maximum and the previous category's limit as the minimum.
	/// </summary>
	private System.Collections.Generic.List<CategoryEntry> categories;
	/// <summary>
	/// Set from the community data and passed to each robot in PrepareRobot.
	/// </summary>
	private float costFactor;
	private CommunityFeedService feedService;
	/// <summary>
	/// Filled asynchronously by the rarity request; CalculateSunkCost needs it loaded.
	/// </summary>
	private System.Collections.Generic.IDictionary<uint, CubeRarityData> cubeRarities;
	private Svelto.ServiceLayer.IServiceRequestFactory requestFactory;
	private TransactionService transactionService;
	private HealthService settings;
	private LoadingService loadingOverlay;
	private BusyService busy;
	private NotifierService notifier;
	private InventoryService inventory;
	private CubeInventory cubeInventory;
	/// <summary>
	/// The injected properties below only store their values. Every one except Settings has a
	/// private getter, so only this class reads them.
	/// </summary>
	[Svelto.IoC.Inject]
	internal Svelto.ServiceLayer.IServiceRequestFactory RequestFactory
	{
		private get
		{
			return requestFactory;
		}
		set
		{
			requestFactory = value;
		}
	}
	[Svelto.IoC.Inject]
	internal TransactionService TransactionService
	{
		private get
		{
			return transactionService;
		}
		set
		{
			transactionService = value;
		}
	}
	[Svelto.IoC.Inject]
	internal HealthService Settings
	{
		get
		{
			return settings;
		}
		set
		{
			settings = value;
		}
	}
	[Svelto.IoC.Inject]
	internal LoadingService LoadingOverlay
	{
		private get
		{
			return loadingOverlay;
		}
		set
		{
			loadingOverlay = value;
		}
	}
	[Svelto.IoC.Inject]
	internal BusyService Busy
	{
		private get
		{
			return busy;
		}
		set
		{
			busy = value;
		}
	}
	[Svelto.IoC.Inject]
	internal NotifierService Notifier
	{
		private get
		{
			return notifier;
		}
		set
		{
			notifier = value;
		}
	}
	[Svelto.IoC.Inject]
	internal InventoryService Inventory
	{
		private get
		{
			return inventory;
		}
		set
		{
			inventory = value;
		}
	}
	[Svelto.IoC.Inject]
	internal CubeInventory CubeInventory
	{
		private get
		{
			return cubeInventory;
		}
		set
		{
			cubeInventory = value;
		}
	}
	public RobotShopPresenter()
	{
	}
	/// <summary>
	/// Runs after the injector has set the properties above, so every service is available here. It
	/// registers overlay callbacks: showing opens the shop, hiding clears the selection, reload
	/// re-previews currentIndex with a forced refresh, and selection prepares a robot. It then
	/// requests community data (categories, cost factor) and the cube rarity table. Both answers
	/// arrive later, so code that reads those fields depends on them having returned.
	/// </summary>
	void Svelto.IoC.IDependenciesInjectedListener.OnDependenciesInjected()
	{
		LoadingOverlay.RegisterOnShow(delegate
		{
			OnShopOpened();
		});
		LoadingOverlay.RegisterOnHide(OnShopClosed);
		LoadingOverlay.RegisterOnReload(delegate
		{
			Utility.Console.Log(StringLookup.Get(-1237778256) + currentIndex);
			PreviewRobot(currentIndex, true);
		});
		LoadingOverlay.RegisterOnRobotSelected(OnRobotSelected);
		ServiceRequest communityRequest = RequestFactory.Create<ServiceRequest>();
		communityRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<CommunityData>(delegate(CommunityData data)
		{
			categories = data.GetCategories();
			costFactor = data.GetCostFactor();
		}));
		communityRequest.Execute();
		ICubeRarityRequest rarityRequest = RequestFactory.Create<ICubeRarityRequest>();
		rarityRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<Svelto.DataStructures.ReadOnlyDictionary<uint, CubeRarityData>>(OnCubeRaritiesLoaded));
		rarityRequest.Execute();
		feedService = new CommunityFeedService(RequestFactory);
	}
	/// <summary>
	/// Does nothing while the community list is hidden. Otherwise a non-zero quit axis during a
	/// feed load cancels the load and hides the busy indicator.
	/// </summary>
	public void HandleEditingInput(EditingInput input)
	{
		if (!communityView.gameObject.activeInHierarchy)
		{
			return;
		}
		if (input[EditingInputAxis.QUIT] != 0f && feedService.IsLoading())
		{
			feedService.CancelLoading();
			Busy.Hide();
		}
	}
	/// <summary>
	/// Must be called before the shop opens, since ResetAndLoad, RefreshEarnings and
	/// RefreshIfVisible use communityView directly. Claiming earnings shows the busy indicator and
	/// sends an earnings request; its success shows the collected popup.
	/// </summary>
	public void BindCommunityView(Mothership.RobotShopCommunityListView view)
	{
		communityView = view;
		communityView.OnRobotPreviewEvent += PreviewRobot;
		communityView.OnRobotBuyFullCostEvent += BuyFullCost;
		communityView.OnRobotBuySunkCostEvent += BuySunkCost;
		communityView.OnSearchParametersUpdatedEvent += OnSearchParametersUpdated;
		communityView.OnTextSearchStringUpdatedEvent += OnTextSearchUpdated;
		communityView.ShowMoreEvent += ShowMore;
		communityView.OnClaimCommunityShopEarningsEvent += delegate
		{
			Busy.Show(StringLookup.Get(-1237778285));
			EarningsRequest earningsRequest = RequestFactory.Create<EarningsRequest>();
			earningsRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<PlayerLevelData>(OnEarningsCollected, OnServiceError));
			earningsRequest.Execute();
		};
	}
	/// <summary>
	/// Previous and next wrap around the ends of the list. With 5 robots, next from index 4 moves
	/// to 0 and previous from 0 moves to 4. The developer-only feature actions act on currentIndex.
	/// </summary>
	public void BindModelView(Mothership.RobotShopModelView view)
	{
		modelView = view;
		modelView.OnCloseRequestedEvent += delegate
		{
			selectedRobot = null;
		};
		modelView.OnBuyFullPriceRobotRequestedEvent += BuyCurrentFullCost;
		modelView.OnBuySunkPriceRobotRequestedEvent += BuyCurrentSunkCost;
		modelView.OnDevOnlySetFeaturedRequestedEvent += delegate
		{
			SetFeatured(currentIndex);
		};
		modelView.OnDevOnlyHideFeaturedRequestedEvent += delegate
		{
			HideFeatured(currentIndex);
		};
		modelView.OnDevOnlyRestoreFeaturedRequestedEvent += RestoreCurrentFeatured;
		// Removing the player's own submission sends its blueprint id. The answer carries
		// earnings: the overlay robot is hidden, the earnings popup shows, and then earnings,
		// inventory and the list are refreshed.
		modelView.OnRemovePlayerShopSubmissionRequestedEvent += delegate
		{
			Busy.Show(StringLookup.Get(-1237778285));
			int blueprintID = robots[currentIndex].GetData().GetBlueprintId();
			IPlayerLevelRequest removeRequest = RequestFactory.Create<IPlayerLevelRequest, int>(blueprintID);
			removeRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<PlayerLevelData>(delegate(PlayerLevelData earnings)
			{
				Busy.Hide();
				LoadingOverlay.HideRobot();
				communityView.ShowCollectedEarningsPopup(earnings.Earnings, earnings.Purchases);
				RefreshEarnings();
				Inventory.Refresh(null);
				RefreshIfVisible();
			}, OnServiceError));
			removeRequest.Execute();
		};
		modelView.OnReportAbuseRequestedEvent += ReportAbuse;
		modelView.OnPreviousRobotRequestedEvent += ShowPreviousRobot;
		modelView.OnNextRobotRequestedEvent += delegate
		{
			int nextIndex;
			if (currentIndex == robots.Count - 1)
			{
				nextIndex = 0;
			}
			else
			{
				nextIndex = currentIndex + 1;
			}
			PreviewRobot(nextIndex);
		};
	}
	private void OnShopClosed()
	{
		selectedRobot = null;
	}
	private void OnRobotSelected(RobotEntry robot)
	{
		selectedRobot = robot;
		PrepareRobot(robot);
	}
	/// <summary>
	/// Opening the shop always refetches earnings and restarts paging from page 1, dropping robots
	/// loaded earlier.
	/// </summary>
	private void OnShopOpened()
	{
		RefreshEarnings();
		ResetAndLoad();
	}
	/// <summary>
	/// Shared failure path for most requests. The alternative button is set to do nothing and gets
	/// a localized label. The main button shows the busy indicator again before running the
	/// behaviour's main action, if there is one.
	/// </summary>
	private void OnServiceError(Svelto.ServiceLayer.ServiceBehaviour behaviour)
	{
		Busy.Hide();
		behaviour.SetAlternativeBehaviour(delegate
		{
		}, StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237744788)));
		ConfirmationDialogData dialogData = new ConfirmationDialogData(behaviour.errorTitle, behaviour.errorBody, behaviour.mainText, behaviour.alternativeText, delegate
		{
			Busy.Show(StringLookup.Get(-1237778285));
			if (behaviour.MainBehaviour != null)
			{
				behaviour.MainBehaviour();
			}
		}, behaviour.Alternative);
		ErrorDialogueService.ShowError(dialogData, null, true);
	}
	private void OnCubeRaritiesLoaded(Svelto.DataStructures.ReadOnlyDictionary<uint, CubeRarityData> rarities)
	{
		cubeRarities = rarities;
	}
	/// <summary>
	/// Replaces both collections instead of clearing them, resets the end flag and the page, and
	/// passes the current categories to the view before loading.
	/// </summary>
	private void ResetAndLoad()
	{
		robots = new Wintellect.PowerCollections.BigList<RobotEntry>();
		loadedRobotIds = new Wintellect.PowerCollections.Set<int>();
		hasReachedEnd = false;
		searchFilter.SetPage(1u);
		searchFilter.SetPageSize(50u);
		communityView.Init(categories);
		LoadNextPage();
	}
	private void RefreshEarnings()
	{
		// The earnings button stays disabled while the query runs.
		communityView.earningButton.isEnabled = false;
		EarningsQuery earningsQuery = RequestFactory.Create<EarningsQuery>();
		earningsQuery.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<PlayerLevelData>(OnEarningsLoaded, OnEarningsFailed));
		earningsQuery.Execute();
	}
	private void OnEarningsLoaded(PlayerLevelData earnings)
	{
		communityView.LoadEarnings(earnings);
	}
	/// <summary>
	/// On failure the view still receives an empty earnings record before the error dialog is
	/// shown.
	/// </summary>
	private void OnEarningsFailed(Svelto.ServiceLayer.ServiceBehaviour behaviour)
	{
		communityView.LoadEarnings(new PlayerLevelData());
		ErrorDialogueService.ShowServiceError(behaviour);
	}
	private void OnEarningsCollected(PlayerLevelData earnings)
	{
		Busy.Hide();
		communityView.ShowCollectedEarningsPopup(earnings.Earnings, earnings.Purchases);
		RefreshEarnings();
		Inventory.Refresh(null);
	}
	/// <summary>
	/// Asks for the following page with unchanged filters; right after a reset, page 1 becomes 2.
	/// </summary>
	private void ShowMore()
	{
		searchFilter.SetPage(searchFilter.GetPage() + 1u);
		LoadNextPage();
	}
	/// <summary>
	/// The busy indicator stays up until a callback hides it. Results go to OnCommunityFeedLoaded
	/// and failures to OnServiceError.
	/// </summary>
	private void LoadNextPage()
	{
		Busy.Show(StringLookup.Get(-1237778285));
		feedService.Load(searchFilter, OnCommunityFeedLoaded, OnServiceError);
	}
	/// <summary>
	/// A robot counts as the player's own when its owner name equals the signed-in username by
	/// case-sensitive string equality. The sunk cost is worked out before the cost factor is set on
	/// the entry.
	/// </summary>
	private void PrepareRobot(RobotEntry robot)
	{
		robot.SetIsOwnRobot(robot.GetData().GetOwnerName().Equals(Authentication.User.Instance().Username));
		CalculateSunkCost(robot);
		robot.SetCostFactor(costFactor);
	}
	/// <summary>
	/// The sunk cost is the full price minus a discount for crate cubes the player already owns.
	/// For each cube type, usable = min(owned, needed) and discount += usable × forgeCost. A robot
	/// needing 10 of a type the player holds 4 of, with a forge cost of 25, gets 100 off, so a full
	/// price of 1000 becomes 900. Types missing from the rarity table, or not in crates, only log a
	/// warning.
	/// </summary>
	private void CalculateSunkCost(RobotEntry robot)
	{
		System.Collections.Generic.Dictionary<uint, uint> cubeCounts = CountCubes(robot.GetData().GetCubeData());
		System.Collections.Generic.Dictionary<CubeTypeID, CubeRewardEntry> ownedCubes = new System.Collections.Generic.Dictionary<CubeTypeID, CubeRewardEntry>();
		uint discount = 0u;
		System.Collections.Generic.Dictionary<uint, uint>.Enumerator enumerator = cubeCounts.GetEnumerator();
		while (enumerator.MoveNext())
		{
			CubeTypeID cubeTypeID = new CubeTypeID(enumerator.Current.Key);
			if (!cubeRarities.ContainsKey(cubeTypeID.ID))
			{
				Utility.Console.LogWarning(StringLookup.Get(-1237778213) + cubeTypeID.ID + StringLookup.Get(-1237778232));
			}
			else
			{
				CubeRarityData cubeRarityData = cubeRarities[cubeTypeID.ID];
				if (!cubeRarityData.inCrate)
				{
					Utility.Console.LogWarning(StringLookup.Get(-1237778213) + cubeTypeID.ID + StringLookup.Get(-1237778196));
				}
				else
				{
					// Types the player owns none of are skipped without a warning and add no
					// owned-cube entry.
					if (CubeInventory.GetCubeCount(cubeTypeID) <= 0u)
					{
						continue;
					}
					uint ownedCount = CubeInventory.GetCubeCount(cubeTypeID);
					uint neededCount = cubeCounts[cubeTypeID.ID];
					uint usableCount;
					if (ownedCount > neededCount)
					{
						usableCount = neededCount;
					}
					else
					{
						usableCount = ownedCount;
					}
					uint count = usableCount;
					discount += count * (uint)cubeRarityData.forgeCost;
					// Keyed by cube type. Each type appears once, because the keys of cubeCounts
					// are unique.
					ownedCubes[cubeTypeID] = new CubeRewardEntry(count, cubeRarityData.rarity, cubeRarityData.name);
				}
			}
		}
		robot.SetSunkCost(robot.GetData().GetFullPrice() - discount);
		// A sunk cost above the full price only logs a warning; the value is still stored.
		if (robot.GetSunkCost() > robot.GetData().GetFullPrice())
		{
			Utility.Console.LogWarning(StringLookup.Get(-1237778312));
		}
		robot.SetOwnedCubes(ownedCubes);
	}
	/// <summary>
	/// Expects a 32-bit cube count, then for each cube a 32-bit type id followed by 4 more bytes
	/// that are skipped. It returns how often each id appears: ids 7, 7, 9 give {7: 2, 9: 1}.
	/// </summary>
	private System.Collections.Generic.Dictionary<uint, uint> CountCubes(byte[] cubeData)
	{
		System.Collections.Generic.Dictionary<uint, uint> dictionary = new System.Collections.Generic.Dictionary<uint, uint>();
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(cubeData);
		try
		{
			System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(memoryStream);
			try
			{
				// If the data ends early, the exception is swallowed after a console message and
				// the counts gathered so far are returned.
				try
				{
					int cubeCount = binaryReader.ReadInt32();
					for (int i = 0; i < cubeCount; i++)
					{
						uint cubeId = binaryReader.ReadUInt32();
						uint count;
						if (dictionary.ContainsKey(cubeId))
						{
							count = dictionary[cubeId] + 1u;
						}
						else
						{
							count = 1u;
						}
						dictionary[cubeId] = count;
						binaryReader.ReadBytes(4);
					}
				}
				catch
				{
					System.Console.WriteLine(StringLookup.Get(-1237776475));
				}
			}
			finally
			{
				binaryReader.Dispose();
			}
		}
		finally
		{
			memoryStream.Dispose();
		}
		return dictionary;
	}
	/// <summary>
	/// A null robot is ignored.
	/// </summary>
	private void DisplayThumbnail(RobotEntry robot, UnityEngine.Texture2D texture)
	{
		if (robot != null)
		{
			robot.GetView().DisplayTexture(texture);
		}
	}
	/// <summary>
	/// Storing currentIndex first makes later buy, feature, report and navigation actions apply to
	/// the robot being shown.
	/// </summary>
	private void PreviewRobot(int index)
	{
		currentIndex = index;
		PreviewRobot(robots[currentIndex], false);
	}
	private void PreviewRobot(int index, bool forceRefresh)
	{
		currentIndex = index;
		PreviewRobot(robots[currentIndex], forceRefresh);
	}
	/// <summary>
	/// The answer's byte pair goes to the overlay together with the robot's name and blueprint id.
	/// The overlay's reload callback is what passes forceRefresh as true.
	/// </summary>
	private void PreviewRobot(RobotEntry robot, bool forceRefresh)
	{
		Busy.Show(StringLookup.Get(-1237778285));
		RobotLoadRequest loadRequest = RequestFactory.Create<RobotLoadRequest, int>(robot.GetData().GetBlueprintId());
		if (forceRefresh)
		{
			loadRequest.ForceRefresh();
		}
		loadRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<BytePair>(delegate(BytePair data)
		{
			ShowLoadedRobot(robot, data);
		}, OnServiceError));
		loadRequest.Execute();
	}
	/// <summary>
	/// The two buy paths differ only in transaction type. Both read robots[index] directly, so the
	/// index must lie within the loaded list.
	/// </summary>
	private void BuyFullCost(int index)
	{
		TransactionService.StartTransaction(new TransactionRequest(Mothership.RobotShopTransactionType.FULL_COST, robots[index], default(System.DateTime)));
	}
	private void BuySunkCost(int index)
	{
		TransactionService.StartTransaction(new TransactionRequest(Mothership.RobotShopTransactionType.SUBSIDISED_COST, robots[index], default(System.DateTime)));
	}
	/// <summary>
	/// The blueprint id is taken from robots[currentIndex]. HideFeatured and RestoreFeatured follow
	/// the same pattern with their own request types.
	/// </summary>
	private void SetFeatured(int index)
	{
		Busy.Show(StringLookup.Get(-1237778285));
		int blueprintID = robots[currentIndex].GetData().GetBlueprintId();
		FeatureRequest featureRequest = RequestFactory.Create<FeatureRequest, int>(blueprintID);
		featureRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer(OnFeatureRequestSucceeded, OnFeatureRequestFailed));
		featureRequest.Execute();
	}
	private void HideFeatured(int index)
	{
		Busy.Show(StringLookup.Get(-1237778285));
		int blueprintID = robots[currentIndex].GetData().GetBlueprintId();
		HideFeatureRequest hideRequest = RequestFactory.Create<HideFeatureRequest, int>(blueprintID);
		hideRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer(OnFeatureRequestSucceeded, OnFeatureRequestFailed));
		hideRequest.Execute();
	}
	private void RestoreFeatured(int index)
	{
		Busy.Show(StringLookup.Get(-1237778285));
		int blueprintID = robots[currentIndex].GetData().GetBlueprintId();
		RestoreFeatureRequest restoreRequest = RequestFactory.Create<RestoreFeatureRequest, int>(blueprintID);
		restoreRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer(OnFeatureRequestSucceeded, OnFeatureRequestFailed));
		restoreRequest.Execute();
	}
	/// <summary>
	/// On success the overlay robot is refreshed and the list reloads if it is visible.
	/// </summary>
	private void OnFeatureRequestSucceeded()
	{
		Busy.Hide();
		LoadingOverlay.RefreshRobot();
		RefreshIfVisible();
	}
	private void OnFeatureRequestFailed(Svelto.ServiceLayer.ServiceBehaviour behaviour)
	{
		Busy.Hide();
		ErrorDialogueService.ShowServiceError(behaviour);
	}
	/// <summary>
	/// The busy indicator is hidden only after the overlay and the model view are updated.
	/// </summary>
	private void ShowLoadedRobot(RobotEntry robot, BytePair data)
	{
		LoadingOverlay.ShowRobot(data.Key, data.Value, robot.GetData().GetName(), robot.GetData().GetBlueprintId());
		modelView.ShowItem(robot, robots.Count > 1);
		Busy.Hide();
	}
	private void ShowPreviousRobot()
	{
		int previousIndex;
		if (currentIndex == 0)
		{
			previousIndex = robots.Count - 1;
		}
		else
		{
			previousIndex = currentIndex - 1;
		}
		PreviewRobot(previousIndex);
	}
	/// <summary>
	/// Only stores the text. Nothing reloads until the next parameters update or page load.
	/// </summary>
	private void OnTextSearchUpdated(SearchParameters parameters)
	{
		searchFilter.SetSearchText(parameters.SearchText);
	}
	/// <summary>
	/// Movement and weapon types arrive 1-based with 0 meaning none, so subtracting one gives -1
	/// for none. Otherwise the member name at that index in the Mothership enum is parsed by name
	/// into the matching category enum. That value then replaces the raw index in the filter.
	/// </summary>
	private void OnSearchParametersUpdated(SearchParameters parameters)
	{
		searchFilter.SetSortOrder(parameters.SortOrder);
		int movementIndex = parameters.MovementType - 1;
		int weaponIndex = parameters.WeaponType - 1;
		bool hasMovement = movementIndex != -1;
		bool hasWeapon = weaponIndex != -1;
		searchFilter.SetMovementFilter(movementIndex);
		if (hasMovement)
		{
			string name = System.Enum.GetName(typeof(Mothership.MovementType), movementIndex);
			MovementCategory movementCategory = (MovementCategory)(int)System.Enum.Parse(typeof(MovementCategory), name);
			searchFilter.SetMovementFilter((int)movementCategory);
		}
		searchFilter.SetWeaponFilter(weaponIndex);
		if (hasWeapon)
		{
			string weaponTypeName = System.Enum.GetName(typeof(Mothership.WeaponType), weaponIndex);
			ItemCategory itemCategory = (ItemCategory)(int)System.Enum.Parse(typeof(ItemCategory), weaponTypeName);
			searchFilter.SetWeaponFilter((int)itemCategory);
		}
		// Both CPU bounds are reset to -1. A chosen category (1-based) then sets its own limit as
		// the maximum and the previous category's limit as the minimum, or 0 for the first
		// category. With limits 500, 1000 and 2000, category 2 gives min 500 and max 1000.
		searchFilter.SetMinCpu(-1);
		searchFilter.SetMaxCpu(-1);
		if (parameters.CpuCategory != 0u)
		{
			int categoryIndex = (int)parameters.CpuCategory - 1;
			CategoryEntry category = categories[categoryIndex];
			searchFilter.SetMaxCpu(category.GetCpuLimit());
			SearchFilterState filter = searchFilter;
			int minCpu;
			if (categoryIndex != 0)
			{
				minCpu = categories[categoryIndex - 1].GetCpuLimit();
			}
			else
			{
				minCpu = 0;
			}
			filter.SetMinCpu(minCpu);
		}
		searchFilter.SetTextFilter(parameters.TextFilter);
		searchFilter.SetShowFeatured(parameters.ShowFeatured);
		searchFilter.SetShowLocked(parameters.ShowLocked);
		// SearchText is stored here as well as in OnTextSearchUpdated.
		searchFilter.SetSearchText(parameters.SearchText);
		searchFilter.SetShowOwned(parameters.ShowOwned);
		searchFilter.SetShowDefault(parameters.ShowDefault);
		searchFilter.SetCombatRating(parameters.CombatRating);
		searchFilter.SetCosmeticRating(parameters.CosmeticRating);
		RefreshIfVisible();
	}
	/// <summary>
	/// Reloads from page 1 only while the community list is visible.
	/// </summary>
	private void RefreshIfVisible()
	{
		if (communityView.gameObject.activeInHierarchy)
		{
			ResetAndLoad();
		}
	}
	/// <summary>
	/// Success and failure both go through OnReportCompleted. A failed report therefore hides the
	/// busy indicator and the overlay robot without showing an error dialog.
	/// </summary>
	private void ReportAbuse(string reason)
	{
		Busy.Show(StringLookup.Get(-1237778285));
		ReportAbuseData reportData = new ReportAbuseData();
		reportData.RobotId = robots[currentIndex].GetData().GetBlueprintId();
		reportData.Reason = reason;
		ReportAbuseRequest reportRequest = RequestFactory.Create<ReportAbuseRequest, ReportAbuseData>(reportData);
		reportRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer(delegate
		{
			OnReportCompleted();
		}, OnReportFailed));
		reportRequest.Execute();
	}
	private void OnReportCompleted()
	{
		Busy.Hide();
		LoadingOverlay.HideRobot();
		RefreshIfVisible();
	}
	private void BuyCurrentFullCost()
	{
		BuyFullCost(currentIndex);
	}
	private void BuyCurrentSunkCost()
	{
		BuySunkCost(currentIndex);
	}
	private void RestoreCurrentFeatured()
	{
		RestoreFeatured(currentIndex);
	}
	private void OnReportFailed(Svelto.ServiceLayer.ServiceBehaviour behaviour)
	{
		OnReportCompleted();
	}
}
/// <summary>
/// Restarts the injected session and then activates the menu, in that order.
/// </summary>
internal sealed class SessionCommand : Svelto.Command.ICommand
{
	private ContextBehaviour session;
	private ConfigProvider menu;
	[Svelto.IoC.Inject]
	public ContextBehaviour Session
	{
		private get
		{
			return session;
		}
		set
		{
			session = value;
		}
	}
	[Svelto.IoC.Inject]
	public ConfigProvider Menu
	{
		private get
		{
			return menu;
		}
		set
		{
			menu = value;
		}
	}
	public SessionCommand()
	{
	}
	public void Execute()
	{
		Session.Restart();
		Menu.SetActive(true);
	}
}
