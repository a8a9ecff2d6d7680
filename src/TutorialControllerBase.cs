/// <summary>
/// Base for tutorial controllers driven by a PlayMaker state machine. It gives the machine command
/// handlers (show or hide a dialog, build a game object, toggle input actions, log an analytics
/// flag) and data-request handlers (read or save the stage, reload or reset the robot, reset the
/// inventory), then lets subclasses add their own through RegisterCommands and RegisterRequests.
/// Most server-backed handlers bracket their call with OnBeforeRequest and OnAfterRequest and
/// answer the machine by assigning a result and executing the request. LoadSessionState fetches
/// server time and item flags in parallel, and SubmitWithRetry marks completion or offers a retry.
/// </summary>
internal abstract class TutorialControllerBase : aqf, IPlayMakerInputsReceiver, IPlayMakerBridge
{
	/// <summary>
	/// Flags from the last session load. OnLoadFailed replaces them with all-false flags, and the
	/// explicit aqf method reads only MuteAll.
	/// </summary>
	private ItemFlags itemFlags;

	/// <summary>
	/// False while LoadSessionState is running. It becomes true when both requests finish, or at
	/// once when either one fails.
	/// </summary>
	private bool sessionLoaded;

	/// <summary>
	/// Set only by a successful completion submit; nothing here resets it.
	/// </summary>
	private bool completed;

	private TutorialMessageDispatcher messageDispatcher;

	/// <summary>
	/// Server time from the last successful load. If no load ever succeeded it keeps the default
	/// DateTime, so the analytics command's 24-hour test is false.
	/// </summary>
	protected System.DateTime lastSessionStart;

	/// <summary>
	/// Builds every server request this class sends.
	/// </summary>
	private Svelto.ServiceLayer.IServiceRequestFactory requestFactory;

	private ShortCutManager shortCuts;

	private Svelto.Factories.IGameObjectFactory gameObjectFactory;

	private ICubeSpawner cubeSpawner;

	private ICubeTypeRepository cubeTypes;

	private CubeInventory cubes;

	/// <summary>
	/// ReloadRobot uses this to defer its answer by one frame.
	/// </summary>
	private ServerClock mainThreadRunner;

	private ICommandBuilder commandBuilder;

	private Svelto.ServiceLayer.IServiceRequestFactory secondaryRequestFactory;

	private PremiumPurchaseHandler inventory;

	/// <summary>
	/// Target of the input-toggle command.
	/// </summary>
	private IInputMask inputController;

	/// <summary>
	/// Each injected property has a public or internal setter so the container can assign it, while
	/// its getter is narrowed to protected, private or internal.
	/// </summary>
	[Svelto.IoC.Inject]
	public Svelto.ServiceLayer.IServiceRequestFactory RequestFactory
	{
		protected get
		{
			return requestFactory;
		}
		set
		{
			requestFactory = value;
		}
	}

	[Svelto.IoC.Inject]
	public ShortCutManager ShortCuts
	{
		protected get
		{
			return shortCuts;
		}
		set
		{
			shortCuts = value;
		}
	}

	[Svelto.IoC.Inject]
	internal Svelto.Factories.IGameObjectFactory GameObjectFactory
	{
		get
		{
			return gameObjectFactory;
		}
		set
		{
			gameObjectFactory = value;
		}
	}

	[Svelto.IoC.Inject]
	internal ICubeSpawner CubeSpawner
	{
		private get
		{
			return cubeSpawner;
		}
		set
		{
			cubeSpawner = value;
		}
	}

	[Svelto.IoC.Inject]
	public ICubeTypeRepository CubeTypes
	{
		protected get
		{
			return cubeTypes;
		}
		set
		{
			cubeTypes = value;
		}
	}

	[Svelto.IoC.Inject]
	internal CubeInventory Cubes
	{
		private get
		{
			return cubes;
		}
		set
		{
			cubes = value;
		}
	}

	[Svelto.IoC.Inject]
	internal ServerClock MainThreadRunner
	{
		get
		{
			return mainThreadRunner;
		}
		set
		{
			mainThreadRunner = value;
		}
	}

	[Svelto.IoC.Inject]
	internal ICommandBuilder CommandBuilder
	{
		get
		{
			return commandBuilder;
		}
		set
		{
			commandBuilder = value;
		}
	}

	[Svelto.IoC.Inject]
	internal Svelto.ServiceLayer.IServiceRequestFactory SecondaryRequestFactory
	{
		private get
		{
			return secondaryRequestFactory;
		}
		set
		{
			secondaryRequestFactory = value;
		}
	}

	[Svelto.IoC.Inject]
	internal PremiumPurchaseHandler Inventory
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
	internal IInputMask InputController
	{
		private get
		{
			return inputController;
		}
		set
		{
			inputController = value;
		}
	}

	public abstract void Activate();

	/// <summary>
	/// Called at the end of RegisterAction with the same callback, so subclass commands register
	/// after the base ones.
	/// </summary>
	protected abstract void RegisterCommands(System.Action<System.Action<PlayMakerInputs>, System.Type> register);

	/// <summary>
	/// Called at the end of RegisterDataRequestHandler, after the five base request handlers.
	/// </summary>
	protected abstract void RegisterRequests(System.Action<System.Type, System.Action<PlayMaker.IPlayMakerDataRequest>> register);

	/// <summary>
	/// Runs before the stage, robot-reset and inventory-reset handlers send their request.
	/// ReloadRobot never calls it.
	/// </summary>
	public abstract void OnBeforeRequest();

	/// <summary>
	/// Runs on success before the result is assigned. On failure it runs inside OnRequestFailed, so
	/// each OnBeforeRequest is matched either way.
	/// </summary>
	public abstract void OnAfterRequest();

	public abstract void ShowScreen(TutorialScreenBase screen);

	public abstract void Refresh();

	public abstract bool CanProceed();

	/// <summary>
	/// The dispatcher carries every show and hide dialog message.
	/// </summary>
	public TutorialControllerBase(TutorialMessageDispatcher dispatcher)
	{
		messageDispatcher = dispatcher;
	}

	/// <summary>
	/// Hands the callback each base command handler together with the parameter type that selects
	/// it, then lets the subclass add more.
	/// </summary>
	void IPlayMakerInputsReceiver.RegisterAction(System.Action<System.Action<PlayMakerInputs>, System.Type> a)
	{
		a(ShowTutorialDialog, typeof(PlayMaker.ShowTutorialDialogCommandParameters));
		a(delegate
		{
			// Hiding sends empty text, zero duration and true as the third argument;
			// ShowTutorialDialog passes false there.
			TutorialMessageData command = new TutorialMessageData(string.Empty, 0f, true);
			messageDispatcher.Dispatch(ref command);
		}, typeof(PlayMaker.HideTutorialDialogCommandParameters));
		// Builds the named prefab through the injected factory, detaches it from any parent,
		// applies the given position and rotation, and stores it in the target variable so the
		// state machine can use it.
		a(delegate(PlayMakerInputs commandArgs)
		{
			string prefabName = commandArgs.GetInputParameters<string>();
			HutongGames.PlayMaker.FsmGameObject target = commandArgs.GetInputParameters<HutongGames.PlayMaker.FsmGameObject>();
			UnityEngine.GameObject gameObject = GameObjectFactory.Build(prefabName);
			gameObject.transform.parent = null;
			gameObject.transform.position = commandArgs.GetInputParameters<UnityEngine.Vector3>();
			gameObject.transform.rotation = commandArgs.GetInputParameters<UnityEngine.Quaternion>();
			target.Value = gameObject;
		}, typeof(PlayMaker.CreateGameObjectWithInjectCommandParameters));
		a(delegate(PlayMakerInputs commandArgs)
		{
			PlayMaker.Tutorial.ToggleFunctionalityNodeType functionality = commandArgs.GetInputParameters<PlayMaker.Tutorial.ToggleFunctionalityNodeType>();
			bool enabled = commandArgs.GetInputParameters<bool>();
			// Each functionality maps to fixed action indices in one input category, and true
			// enables them while false disables them. For example, CanShowAdvancedBuildInfo
			// toggles editing actions 13 and 14 together. Values not listed fall through with no
			// effect.
			switch (functionality)
			{
			// Sets default rejection instead of toggling single actions.
			case PlayMaker.Tutorial.ToggleFunctionalityNodeType.RejectKeyboardInputByDefault:
				InputController.SetRejectByDefault(enabled);
				break;
			case PlayMaker.Tutorial.ToggleFunctionalityNodeType.CanUseMirrorModeWithKeyboard:
				if (enabled)
				{
					InputController.EnableAction(InputMask.UserInputCategory.EditingInputAxis, 2);
				}
				else
				{
					InputController.DisableAction(InputMask.UserInputCategory.EditingInputAxis, 2);
				}
				break;
			case PlayMaker.Tutorial.ToggleFunctionalityNodeType.CanShiftRobotPositionWithKeyboard:
				if (enabled)
				{
					InputController.EnableAction(InputMask.UserInputCategory.EditingInputAxis, 4);
					InputController.EnableAction(InputMask.UserInputCategory.EditingInputAxis, 5);
					InputController.EnableAction(InputMask.UserInputCategory.EditingInputAxis, 6);
				}
				else
				{
					InputController.DisableAction(InputMask.UserInputCategory.EditingInputAxis, 4);
					InputController.DisableAction(InputMask.UserInputCategory.EditingInputAxis, 5);
					InputController.DisableAction(InputMask.UserInputCategory.EditingInputAxis, 6);
				}
				break;
			case PlayMaker.Tutorial.ToggleFunctionalityNodeType.CanShowAdvancedBuildInfo:
				if (enabled)
				{
					InputController.EnableAction(InputMask.UserInputCategory.EditingInputAxis, 13);
					InputController.EnableAction(InputMask.UserInputCategory.EditingInputAxis, 14);
				}
				else
				{
					InputController.DisableAction(InputMask.UserInputCategory.EditingInputAxis, 13);
					InputController.DisableAction(InputMask.UserInputCategory.EditingInputAxis, 14);
				}
				break;
			case PlayMaker.Tutorial.ToggleFunctionalityNodeType.CanDeleteCubesWithRMB:
				if (enabled)
				{
					InputController.EnableAction(InputMask.UserInputCategory.BuildModeInputAxis, 1);
				}
				else
				{
					InputController.DisableAction(InputMask.UserInputCategory.BuildModeInputAxis, 1);
				}
				break;
			case PlayMaker.Tutorial.ToggleFunctionalityNodeType.CanPlaceCubesWithLMB:
				if (enabled)
				{
					InputController.EnableAction(InputMask.UserInputCategory.BuildModeInputAxis, 0);
				}
				else
				{
					InputController.DisableAction(InputMask.UserInputCategory.BuildModeInputAxis, 0);
				}
				break;
			case PlayMaker.Tutorial.ToggleFunctionalityNodeType.CanAccessForgeAndRecyclerWithKeyboard:
				if (enabled)
				{
					InputController.EnableAction(InputMask.UserInputCategory.GUIShortcutInputAxis, 3);
					InputController.EnableAction(InputMask.UserInputCategory.GUIShortcutInputAxis, 2);
				}
				else
				{
					InputController.DisableAction(InputMask.UserInputCategory.GUIShortcutInputAxis, 3);
					InputController.DisableAction(InputMask.UserInputCategory.GUIShortcutInputAxis, 2);
				}
				break;
			case PlayMaker.Tutorial.ToggleFunctionalityNodeType.CanOpenInventoryWithKeyboard:
				if (enabled)
				{
					InputController.EnableAction(InputMask.UserInputCategory.GUIShortcutInputAxis, 1);
				}
				else
				{
					InputController.DisableAction(InputMask.UserInputCategory.GUIShortcutInputAxis, 1);
				}
				break;
			case PlayMaker.Tutorial.ToggleFunctionalityNodeType.CanCloseAnythingWithTheEscapeKey:
				if (enabled)
				{
					InputController.EnableAction(InputMask.UserInputCategory.GUIShortcutInputAxis, 0);
				}
				else
				{
					InputController.DisableAction(InputMask.UserInputCategory.GUIShortcutInputAxis, 0);
				}
				break;
			case PlayMaker.Tutorial.ToggleFunctionalityNodeType.CanGoToTestZoneWithKeyboard:
				if (enabled)
				{
					InputController.EnableAction(InputMask.UserInputCategory.WorldSwitchingInputAxis, 1);
				}
				else
				{
					InputController.DisableAction(InputMask.UserInputCategory.WorldSwitchingInputAxis, 1);
				}
				break;
			case PlayMaker.Tutorial.ToggleFunctionalityNodeType.CanGoToPracticeModeWithKeyboard:
				if (enabled)
				{
					InputController.EnableAction(InputMask.UserInputCategory.WorldSwitchingInputAxis, 0);
				}
				else
				{
					InputController.DisableAction(InputMask.UserInputCategory.WorldSwitchingInputAxis, 0);
				}
				break;
			case PlayMaker.Tutorial.ToggleFunctionalityNodeType.CanGoToAnyMultiplayerGameWithKeyboard:
				if (enabled)
				{
					InputController.EnableAction(InputMask.UserInputCategory.WorldSwitchingInputAxis, 4);
				}
				else
				{
					InputController.DisableAction(InputMask.UserInputCategory.WorldSwitchingInputAxis, 4);
				}
				break;
			case PlayMaker.Tutorial.ToggleFunctionalityNodeType.CanUseTheGarageSocialOrRobotShopGUIShortcutKeys:
				if (enabled)
				{
					InputController.EnableAction(InputMask.UserInputCategory.GUIShortcutInputAxis, 5);
				}
				else
				{
					InputController.DisableAction(InputMask.UserInputCategory.GUIShortcutInputAxis, 5);
				}
				break;
			// Inverted: true disables simulation action 0 and false enables it.
			case PlayMaker.Tutorial.ToggleFunctionalityNodeType.FiringDisabledInTestMode:
				if (enabled)
				{
					InputController.DisableAction(InputMask.UserInputCategory.SimulationInputAxis, 0);
				}
				else
				{
					InputController.EnableAction(InputMask.UserInputCategory.SimulationInputAxis, 0);
				}
				break;
			}
		}, typeof(PlayMaker.Tutorial.ToggleFunctionalityNodeInputParameters));
		a(delegate(PlayMakerInputs commandArgs)
		{
			string eventName = commandArgs.GetInputParameters<string>();
			// Compares current UTC time with the last loaded session time. For example, 23 hours
			// later logs true and records a first launch, while 25 hours later logs false with no
			// first-launch record.
			if ((System.DateTime.UtcNow - lastSessionStart).TotalHours < 24.0)
			{
				AnalyticsEvents.LogFlagChanged(eventName, true);
				AnalyticsEvents.RecordFirstLaunch();
			}
			else
			{
				AnalyticsEvents.LogFlagChanged(eventName, false);
			}
		}, typeof(PlayMaker.Tutorial.SendAnalyticEventNodeInputParameters));
		// Called last, so the base commands are always registered first.
		RegisterCommands(a);
	}

	/// <summary>
	/// Maps each request type to its handler, then lets the subclass add more.
	/// </summary>
	void IPlayMakerBridge.RegisterDataRequestHandler(System.Action<System.Type, System.Action<PlayMaker.IPlayMakerDataRequest>> a)
	{
		a(typeof(PlayMaker.GetTutorialStagePlaymakerRequest), GetStage);
		a(typeof(PlayMaker.SaveTutorialStagePlaymakerRequest), SaveStage);
		a(typeof(PlayMaker.ReloadTutorialRobotPlaymakerRequest), ReloadRobot);
		a(typeof(PlayMaker.ResetTutorialRobotPlaymakerRequest), ResetRobot);
		a(typeof(PlayMaker.ResetTutorialInventoryPlaymakerRequest), ResetInventory);
		RegisterRequests(a);
	}

	/// <summary>
	/// True only when the loaded flags have MuteAll set. After a failed load the flags are all
	/// false, so it returns false.
	/// </summary>
	bool aqf.__ne60aab86c2b696fc2e011e74()
	{
		if (itemFlags.MuteAll)
		{
			return true;
		}
		return false;
	}

	public bool IsSessionLoaded()
	{
		return sessionLoaded;
	}

	public bool IsCompleted()
	{
		return completed;
	}

	/// <summary>
	/// A new request is created on every call. On success completed is set; on failure an error
	/// dialog is shown whose confirm action calls RetrySubmit, so the user can retry any number of
	/// times.
	/// </summary>
	public void SubmitWithRetry()
	{
		CompleteTutorialRequest submitRequest = RequestFactory.Create<CompleteTutorialRequest>();
		submitRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<bool>(delegate
		{
			completed = true;
		}, delegate
		{
			ErrorDialogueService.ShowError(new ConfirmationDialogData(StringLookup.Get(-1237789958), StringLookup.Get(-1237790207), StringLookup.Get(-1237790161), RetrySubmit), null, true);
			Utility.Console.Log(StringLookup.Get(-1237790125));
		}));
		submitRequest.Execute();
	}

	/// <summary>
	/// Clears sessionLoaded and runs the time and flag requests in parallel. onComplete sets the
	/// flag once both finish, and each failure goes to OnLoadFailed, which sets it too.
	/// </summary>
	public void LoadSessionState()
	{
		sessionLoaded = false;
		Svelto.Tasks.ParallelTaskCollection parallelTaskCollection = new Svelto.Tasks.ParallelTaskCollection();
		ServerTimeRequest timeRequest = RequestFactory.Create<ServerTimeRequest>();
		timeRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<System.DateTime>(delegate(System.DateTime serverTime)
		{
			lastSessionStart = serverTime;
		}, OnLoadFailed));
		IVoidServiceRequest flagsRequest = RequestFactory.Create<IVoidServiceRequest>();
		flagsRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<ItemFlags>(delegate(ItemFlags flags)
		{
			itemFlags = flags;
		}, OnLoadFailed));
		parallelTaskCollection.Add(timeRequest as Svelto.Tasks.ITask);
		parallelTaskCollection.Add(flagsRequest as Svelto.Tasks.ITask);
		parallelTaskCollection.onComplete += delegate
		{
			sessionLoaded = true;
		};
		TaskRunner.Instance.Run(parallelTaskCollection);
	}

	/// <summary>
	/// Shows an error dialog, falls back to all-false flags and marks the session loaded at once,
	/// so callers polling IsSessionLoaded continue without the data. The dialog's confirm action
	/// sets the flag again. lastSessionStart keeps its previous value.
	/// </summary>
	private void OnLoadFailed(Svelto.ServiceLayer.ServiceBehaviour behaviour)
	{
		ErrorDialogueService.ShowError(new ConfirmationDialogData(StringLookup.Get(-1237789958), StringLookup.Get(-1237790207), StringLookup.Get(-1237790305), delegate
		{
			sessionLoaded = true;
		}), null, true);
		Utility.Console.Log(StringLookup.Get(-1237790336));
		itemFlags = new ItemFlags(false, false, false);
		sessionLoaded = true;
	}

	/// <summary>
	/// The integer duration is widened to float in the message, and the third argument is false,
	/// where the hide command passes true.
	/// </summary>
	private void ShowTutorialDialog(PlayMakerInputs commandArgs)
	{
		string message = commandArgs.GetInputParameters<string>();
		int duration = commandArgs.GetInputParameters<int>();
		TutorialMessageData command = new TutorialMessageData(message, duration, false);
		messageDispatcher.Dispatch(ref command);
	}

	/// <summary>
	/// Sends no server request and skips the OnBeforeRequest/OnAfterRequest bracket. It answers the
	/// state machine on the next frame with an empty result.
	/// </summary>
	private void ReloadRobot(PlayMaker.IPlayMakerDataRequest request)
	{
		MainThreadRunner.RunNextFrame(delegate
		{
			request.AssignResults(new PlayMaker.ReloadTutorialRobotPlaymakerRequestReturn());
			request.Execute();
		});
	}

	/// <summary>
	/// Sends the stage from the input parameters to the server. On success the bracket closes
	/// before the state machine gets its empty result; on failure OnRequestFailed throws.
	/// </summary>
	private void ResetRobot(PlayMaker.IPlayMakerDataRequest request)
	{
		OnBeforeRequest();
		PlayMaker.ResetTutorialRobotRequestInputParameters inputParameters = request.GetInputParameters<PlayMaker.ResetTutorialRobotRequestInputParameters>();
		ResetTutorialRobotRequest resetRequest = RequestFactory.Create<ResetTutorialRobotRequest, ResetTutorialRobotData>(new ResetTutorialRobotData(inputParameters.stage));
		resetRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<uint>(delegate
		{
			OnAfterRequest();
			request.AssignResults(new PlayMaker.ResetTutorialRobotPlaymakerRequestReturn());
			request.Execute();
		}, delegate(Svelto.ServiceLayer.ServiceBehaviour error)
		{
			OnRequestFailed(error, StringLookup.Get(-1237798823));
		}));
		resetRequest.Execute();
	}

	/// <summary>
	/// Same bracket and answer pattern as ResetRobot, but the request carries no input data.
	/// </summary>
	private void ResetInventory(PlayMaker.IPlayMakerDataRequest request)
	{
		OnBeforeRequest();
		ResetTutorialInventoryRequest resetRequest = RequestFactory.Create<ResetTutorialInventoryRequest>();
		resetRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<bool>(delegate
		{
			OnAfterRequest();
			request.AssignResults(new PlayMaker.ResetTutorialInventoryPlaymakerRequestReturn());
			request.Execute();
		}, delegate(Svelto.ServiceLayer.ServiceBehaviour error)
		{
			OnRequestFailed(error, StringLookup.Get(-1237798897));
		}));
		resetRequest.Execute();
	}

	/// <summary>
	/// Passes the server's stage value back to the state machine inside the result.
	/// </summary>
	private void GetStage(PlayMaker.IPlayMakerDataRequest request)
	{
		OnBeforeRequest();
		GetTutorialStageRequest stageRequest = RequestFactory.Create<GetTutorialStageRequest>();
		stageRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<TutorialStageData>(delegate(TutorialStageData stageData)
		{
			OnAfterRequest();
			request.AssignResults(new PlayMaker.GetTutorialStagePlaymakerRequestResult(stageData.Stage));
			request.Execute();
		}, delegate(Svelto.ServiceLayer.ServiceBehaviour error)
		{
			OnRequestFailed(error, StringLookup.Get(-1237794836));
		}));
		stageRequest.Execute();
	}

	/// <summary>
	/// Reads the input parameters before opening the bracket. The stage data is injected into the
	/// request after creation rather than passed to Create.
	/// </summary>
	private void SaveStage(PlayMaker.IPlayMakerDataRequest request)
	{
		PlayMaker.SaveTutorialStagePlaymakerRequestInputParameters inputParameters = request.GetInputParameters<PlayMaker.SaveTutorialStagePlaymakerRequestInputParameters>();
		OnBeforeRequest();
		SaveTutorialStageRequest saveRequest = RequestFactory.Create<SaveTutorialStageRequest>();
		saveRequest.Inject(new SaveTutorialStageData(inputParameters.stage));
		saveRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<bool>(delegate
		{
			OnAfterRequest();
			request.AssignResults(new PlayMaker.SaveTutorialStagePlaymakerRequestReturn());
			request.Execute();
		}, delegate(Svelto.ServiceLayer.ServiceBehaviour error)
		{
			OnRequestFailed(error, StringLookup.Get(-1237797583));
		}));
		saveRequest.Execute();
	}

	/// <summary>
	/// Closes the bracket, logs the failed request's name, then throws a TutorialException with a
	/// localized message. The exception leaves through whatever invoked the service's failure
	/// callback.
	/// </summary>
	private void OnRequestFailed(Svelto.ServiceLayer.ServiceBehaviour behaviour, string requestName)
	{
		OnAfterRequest();
		Utility.Console.Log(StringLookup.Get(-1237790261) + requestName + StringLookup.Get(-1237790230));
		throw new TutorialException(StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237790410)));
	}

	/// <summary>
	/// Parameterless wrapper so SubmitWithRetry can serve as the dialog's confirm action.
	/// </summary>
	private void RetrySubmit()
	{
		SubmitWithRetry();
	}

	/// <summary>
	/// Raised by OnRequestFailed when a server request fails; it carries only a message.
	/// </summary>
	internal sealed class TutorialException : System.Exception
	{
		public TutorialException(string message)
			: base(message)
		{
		}
	}
}
