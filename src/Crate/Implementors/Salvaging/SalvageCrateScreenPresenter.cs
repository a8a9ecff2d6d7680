/*
 * Drives the salvage-crate opening screen for a PlayMaker state machine. The machine calls the
 * registered command actions and answers its data requests through the handlers; both read the
 * same current crate, generated cubes and two readiness flags. FetchCratesRoutine picks the first
 * crate, and the advance action consumes it and fetches again to choose the next.
 * CanProceedToNextCrate reports true only once both asynchronous steps have finished. Throughout,
 * cubes are addressed by one index: unique cubes come first, then premium cubes at index minus the
 * unique count. OnDependenciesInjected must run before Tick or any spawn, and SetDisplay before
 * any screen call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Loot;
using PlayMaker;
using Svelto.Context;
using Svelto.ES.Legacy;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

sealed class SalvageCrateScreenPresenter : IWaitForFrameworkDestruction, IComponent, IDependenciesInjectedListener,
                                           IGuiState, IPlayMakerCommandReceiver, IPlayMakerBridge
{
    /// <summary>
    /// Raised with the localized cube name, quantity and rarity, from Tick for premium cubes and
    /// from the single-cube action.
    /// </summary>
    public Action<string, uint, CubeRarity> CubeRevealed;

    public SalvageCrateScreenPresenter()
    {
    }

    [Inject]   internal IGuiScreenController ScreenNavigator          { private get; set; }

    [Inject]   internal IGameObjectFactory   GameObjectFactory        { get; set; }

    [Inject]   internal ICubeSpawner         CubeSpawner             { private get; set; }

    [Inject]   internal ICubeTypeRepository  CubeTypeRepository       { private get; set; }

    [Inject]   internal CubeInventory        CubeInventory          { private get; set; }

    [Inject]   internal ICommandBuilder      CommandBuilder           { private get; set; }

    [Inject]   internal IServiceRequestFactory ServiceRequests        { private get; set; }

    /// <summary>
    /// Provides both the tick subscription used by Tick and the player's premium status.
    /// </summary>
    [Inject]   internal PremiumPurchaseHandler FrameTicker            { private get; set; }

    /// <summary>
    /// Id of the crate handed over for consumption by the advance action. It is empty until then
    /// and cleared again by each FetchCratesRoutine. OnQueryInventoryCrates skips this crate, and
    /// FlushLastCrate saves it.
    /// </summary>
    private string _lastProvidedCrate = string.Empty;

    /// <summary>
    /// Coroutine that waits for the crate fetch service, then chooses a crate and re-opens the
    /// advance gate. nackContinuation handles a failed fetch.
    /// </summary>
    public IEnumerator FetchCratesRoutine(Action<ServiceBehaviour> nackContinuation)
    {
        List<CrateData> currentCrates = null;
        var getCratesContinuation = new ServiceAnswer<List<CrateData>>(crateList =>
        {
            currentCrates = crateList;
            Utility.Console.Log("Have " + currentCrates.Count + " crates in inventory");
        }, nackContinuation);

        var crateService = ServiceRequests.Create<CrateFetchService>();
        crateService.SetAnswer(getCratesContinuation);
        crateService.BeginExecute();

        // Yielding the service suspends the routine until the request finishes, so currentCrates
        // is set by the answer callback before the code below runs.
        yield return crateService;

        _lastProvidedCrate = string.Empty;

        // A crate already in progress is kept; the first fetched crate is taken only when none is
        // current.
        if (_currentInventoryCrate == null && currentCrates.Count > 0)
        {
            _currentInventoryCrate = currentCrates[0];
        }
        // Both flags must be true for CanProceedToNextCrate to answer true.
        _canProceedToNextCrate = true;
        _readyForMorePrompts = true;
    }

    void IPlayMakerCommandReceiver.RegisterAction(Action<Action<PlayMakerCommandParameters>, Type> actionRegisterer)
    {
        // Spawns cube objects: it builds the definition ids of every cube in the crate, uniques
        // first, and passes them to SpawnCubesCommand with the shared GeneratedCubes and the
        // requested index.
        actionRegisterer(param =>
        {
            int cubeIndex = param.GetInputParameters<int>();

            var allUniquesThenPrems = new List<uint>();

            const uint VALUE_TO_USE_IF_PARAM_NOT_FOUND = 0;
            uint cubeWithPropID = VALUE_TO_USE_IF_PARAM_NOT_FOUND;

            CrateData crate = GetCurrentInventoryCrate();
            int uniqueCount = crate._uniqueInventoryCubes.Count;
            int numCubesInCrate = crate._uniqueInventoryCubes.Count + crate._premiumInventoryCubes.Count;

            // For 3 unique and 2 premium cubes the list becomes unique 0 to 2, then premium 0 and
            // 1 at i = 3 and 4.
            for (int i = 0; i < numCubesInCrate; i++)
            {
                if (i < uniqueCount)
                {
                    cubeWithPropID = crate._uniqueInventoryCubes[i].GetDefinitionID();
                }
                else
                {
                    int index = i - uniqueCount;
                    cubeWithPropID = crate._premiumInventoryCubes[index].GetDefinitionID();
                }
                allUniquesThenPrems.Add(cubeWithPropID);
            }

            var unsortedCubes = new CubeBatch(_generatedCubes, cubeIndex, allUniquesThenPrems);
            CommandBuilder.Build<SpawnCubesCommand>()
                          .Inject(unsortedCubes)
                          .Execute();
        },
        typeof(GenerateNextSetOfGameObjectsCommandParameters));

        actionRegisterer(param =>
        {
            Utility.Console.Log("This is the end of the cube crate");

            // Remembers which crate is being finished, so the refetch below can skip it and
            // FlushLastCrate can save it.
            _lastProvidedCrate = _currentInventoryCrate._uniqueID;

            // Both flags drop here. ConsumeCrate raises _canProceedToNextCrate when the save
            // succeeds, and OnQueryInventoryCrates raises _readyForMorePrompts when the refetch
            // answers, so the next crate is gated on both.
            _canProceedToNextCrate = false;
            _readyForMorePrompts = false;

            ConsumeCrate(_lastProvidedCrate);

            // The refetch may still list the crate being consumed; OnQueryInventoryCrates handles
            // that case.
            var answer = new ServiceAnswer<List<CrateData>>(OnQueryInventoryCrates, ErrorDialogueService.ShowServiceError);
            ServiceRequests.Create<CrateFetchService>()
                           .SetAnswer(answer)
                           .Execute();
        },
        typeof(AdvanceToNextCrateNodeCommandParameters));

        actionRegisterer(param =>
        {
            bool toggleSidePanelOn = param.GetInputParameters<bool>();
            if (toggleSidePanelOn)
            {
                _openSalvageCrateScreen.ShowCubeListPanel();
            }
            else
            {
                _openSalvageCrateScreen.HideCubeListPanel();
            }
        },
        typeof(ToggleSidePanelNodeCommandParameters));

        actionRegisterer(param =>
        {
            bool toggleAwardPanelOn = param.GetInputParameters<bool>();
            var crate = GetCurrentInventoryCrate();

            // _specificCrateInfo holds source-specific fields by position. Daily-login crates read
            // index 1 as a CrateCategory number, singleplayer crates read index 0 as a chapter
            // number, and rebate crates read index 2 as a string-table key.
            if (crate._source == CrateSource.DailyLogin)
            {
                CrateCategory dailyCrateType = (CrateCategory)Convert.ToInt32(crate._specificCrateInfo[1]);
                _openSalvageCrateScreen.setDailyCrateInfo(crate._crateCategory, dailyCrateType); //NOTE: Icon version is set in GetCrateTypeRequest, as part of circumventing a higher level problem
            }
            else if (crate._source == CrateSource.Singleplayer)
            {
                int chapterNumber = Convert.ToInt32(crate._specificCrateInfo[0]);
                _openSalvageCrateScreen.setSinglePlayerCrateInfo(chapterNumber);
            }
            else if (crate._source == CrateSource.Rebate)
            {
                string rebateCrateSourceStringKey = crate._specificCrateInfo[2];
                _openSalvageCrateScreen.setRebateCrateInfo(StringTable.Instance.GetString(rebateCrateSourceStringKey));
            }

            _openSalvageCrateScreen.ToggleAwardPanel(toggleAwardPanelOn, crate._source, crate._crateCategory);
        },
        typeof(ToggleAwardPanelNodeCommandParameters));

        actionRegisterer(param =>
        {
            var numCratesRemaining = param.GetInputParameters<int>();
            _openSalvageCrateScreen.SetNumCratesRemaining(numCratesRemaining);
        },
        typeof(UpdateNumCratesRemainingLabelNodeInputParameters));

        actionRegisterer(param =>
        {
            var cubeIndex = param.GetInputParameters<int>();
            CrateData currentInvCrate = GetCurrentInventoryCrate();

            var cube = new CrateData.CubeInfo();
            currentInvCrate.GetCubeInfo(cubeIndex, ref cube);

            CubeTypeData cube_tbl_data = CubeTypeRepository.GetCubeTypeData(new CubeTypeID(cube.DefinitionID));
            string cubeNameStrKey = StringTable.Instance.GetString(cube_tbl_data.nameStrKey);

            // The reveal is announced when the crate's premium content is unlocked, when the
            // player is premium, or when the cube is not premium.
            if (currentInvCrate.IsPremiumUnlocked() || FrameTicker.IsPremium() || !cube.IsPremium)
            {
                CubeRevealed.Invoke(cubeNameStrKey, cube.Quantity, cube.Rarity);
            }
        },
        typeof(ReceiveSingleCubeNodeInputParameters));

        actionRegisterer(ShowCubeHintPopup, typeof(ShowPopupNodeCommandParameters));

        actionRegisterer(param =>
        {
            // The resource path, target FSM variable, position and rotation are each taken from
            // the command parameters by type.
            string gameObjectResourcePath                             = param.GetInputParameters<string>();
            HutongGames.PlayMaker.FsmGameObject fsmGameObject         = param.GetInputParameters<HutongGames.PlayMaker.FsmGameObject>();
            GameObject instantiatedGameObject                         = GameObjectFactory.Build(gameObjectResourcePath);

            // Detaching from any parent makes the position and rotation below world-space values.
            instantiatedGameObject.transform.parent   = null;
            instantiatedGameObject.transform.position = param.GetInputParameters<Vector3>();
            instantiatedGameObject.transform.rotation = param.GetInputParameters<Quaternion>();

            // Storing the new object in the FSM variable lets the state machine refer to it in
            // later states.
            fsmGameObject.Value = instantiatedGameObject;
        },
        typeof(CreateGameObjectWithInjectCommandParameters));

        actionRegisterer(param =>
        {
            bool toggleOn = param.GetInputParameters<bool>();
            if (toggleOn)
            {
                ShowLoadingScreen();
            }
            else
            {
                HideLoadingScreen();
            }
        },
        typeof(ToggleLoadingUICommandInputParameters));

        actionRegisterer(param =>
        {
            string eventName = param.GetInputParameters<string>();
            Fabric.EventAction action =param.GetInputParameters<Fabric.EventAction>();
            Fabric.EventManager.Instance.PostEvent(eventName, action);
        },
        typeof(PlayAudioEventNodeCommandParameters));

        actionRegisterer(OnFinishedReached, typeof(FinishedReachedStateNodeInputParameters));
    }

    void IPlayMakerBridge.RegisterDataRequestHandler(Action<Type, Action<IPlayMakerDataRequest>> handlerRegisterer)
    {
        handlerRegisterer(typeof(GetCubeQuantityRequest), GetCubeQuantity);

        handlerRegisterer(typeof(GetCubeGameObjectsRequest), GetCubeGameObjects);

        // Besides answering, this updates the on-screen crate icon, which is where the NOTE in the
        // award-panel action points.
        handlerRegisterer(typeof(GetCrateTypeRequest), handler =>
        {
            CrateData currentCrate = GetCurrentInventoryCrate();
            _openSalvageCrateScreen.SetCurrentCrateIcon(currentCrate._crateCategory);

            handler.AssignResults(new GetCrateTypeRequestResult(currentCrate._crateCategory));
            Utility.Console.Log("Returned crate type: " + currentCrate._crateCategory.ToString() + " to PlayMaker.");
            handler.Execute();
        });

        handlerRegisterer(typeof(GetCubeIsPremiumRequest), request => {
            GetCubeIsPremiumRequestInputParameters requestInputs = request.GetInputParameters<GetCubeIsPremiumRequestInputParameters>();
            CrateData currentInvCrate = GetCurrentInventoryCrate();

            var cube = new CrateData.CubeInfo();
            currentInvCrate.GetCubeInfo(requestInputs.CubeIndex, ref cube);

            request.AssignResults(new GetCubeIsPremiumRequestResult(cube.IsPremium));
            request.Execute();
        });

        handlerRegisterer(typeof(GetCubeRarityRequest), GetCubeRarity);

        handlerRegisterer(typeof(GetCubeNameRequest), request => {
            GetCubeNameRequestInputParameters nameInput = request.GetInputParameters<GetCubeNameRequestInputParameters>();
            string name = "dontUseLanguageKeyYet";

            CrateData currentInvCrate = GetCurrentInventoryCrate();

            var cube = new CrateData.CubeInfo();
            currentInvCrate.GetCubeInfo(nameInput.CubeIndex, ref cube);

            CubeTypeData cube_tbl_data = CubeTypeRepository.GetCubeTypeData(new CubeTypeID(cube.DefinitionID));
            name = StringTable.Instance.GetString(cube_tbl_data.nameStrKey);

            request.AssignResults(new GetCubeNameRequestResult(name));
            request.Execute();
        });

        handlerRegisterer(typeof(HasMoreCratesLeftRequest), HasMoreCratesLeft);

        handlerRegisterer(typeof(GetNumCratesRemainingRequest), GetCratesRemaining);

        handlerRegisterer(typeof(GetPlayerIsPremiumRequest), request =>
        {
            CrateData crate = GetCurrentInventoryCrate();
            // The buy-premium button is shown only when neither the player nor the crate has
            // premium access.
            bool playerIsPremium = FrameTicker.IsPremium() || crate.IsPremiumUnlocked();
            _openSalvageCrateScreen.ToggleBuyPremiumButton(!playerIsPremium);

            request.AssignResults(new GetPlayerIsPremiumRequestResult(playerIsPremium));
            request.Execute();
        });

        handlerRegisterer(typeof(CanProceedToNextCrateRequest), CanProceedToNextCrate);

        handlerRegisterer(typeof(FlushLastCrateAndInventoryRequest), FlushLastCrate);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        // Undoes the tick subscription made in OnDependenciesInjected and drops the display, so
        // HasScreen becomes false.
        FrameTicker.RemoveTickListener(Tick);
        _openSalvageCrateScreen = null;
    }

    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
        // Creates the shared cube store before ticking starts; the spawn action and the
        // cube-object handlers depend on it.
        _generatedCubes = new GeneratedCubes();
        FrameTicker.AddTickListener(Tick);
    }

    public GuiScreens GetScreen()
    {
        return GuiScreens.OpenSalvageCrateScreen;
    }

    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.OffScreen;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.NoKeyboardInputAllowed;
    }

    public bool IsTopBarVisible()
    {
        return true;
    }

    public bool IsPanelOpen()
    {
        return false;
    }

    public bool IsMenuOpen()
    {
        return false;
    }

    public bool HasScreen()
    {
        return _openSalvageCrateScreen != null;
    }

    public void SetInputBlocked(bool blocked)
    {
    }

    public CursorMode GetCursorMode()
    {
        return CursorMode.Default;
    }

    public bool HasCurrentCrate()
    {
        return _currentInventoryCrate != null;
    }

    public void SetDisplay(OpenSalvageCrateDisplay display)
    {
        _openSalvageCrateScreen = display;
    }

    public bool IsActive()
    {
        // Dereferences the display, so SetDisplay must have been called first.
        return _openSalvageCrateScreen.IsActive();
    }

    #region Game flow steps

    public void OpenScreen(int numCratesRemaining)
    {
        ScreenNavigator.ShowScreen(GuiScreens.OpenSalvageCrateScreen);

        // An inactive display gets its screen and state machine set up. An active one only has its
        // remaining-crate label updated.
        if ( ! IsActive())
        {
            _openSalvageCrateScreen.SetupScreenAndStateMachine();
        }
        else
        {
            _openSalvageCrateScreen.SetNumCratesRemaining(numCratesRemaining);
        }
    }

    public ScreenResult OnShow()
    {
        _openSalvageCrateScreen.Show();
        return ScreenResult.None;
    }

    public bool OnHide()
    {
        // Refuses to hide while a crate is current. OnFinishedReached clears the crate before
        // asking to hide, so the hide then succeeds.
        if (HasCurrentCrate())
        {
            return false;
        }

        RemoveGeneratedCubeGameObjectsFromScene();

        _openSalvageCrateScreen.HideScreen();
        return true;
    }

    #endregion

    public void ShowLoadingScreen()
    {
        // Only one loading screen exists at a time: repeated calls do nothing until
        // HideLoadingScreen destroys it and clears the field.
        if (_waitingUIGameObject == null) {
            _waitingUIGameObject = GameObjectFactory.Build("GenericLoadingScreen");
            _waitingUIGameObject.name = "CubePopupWaiting_UI";
            _waitingUIGameObject.SetActive(true);
            _waitingUIGameObject.GetComponent<GenericLoadingScreen>().text = StringTable.Instance.GetString("cube_crate_loading_text");
        }
    }

    public void HideLoadingScreen()
    {
        if (_waitingUIGameObject != null)
        {
            UnityEngine.Object.Destroy(_waitingUIGameObject);
            _waitingUIGameObject = null;
        }
    }

    public void ShowCubeHintPopup(PlayMakerCommandParameters parameters)
    {
        CrateData currentCrate                    = GetCurrentInventoryCrate();
        int cubeIndex                             = parameters.GetInputParameters<int>();
        bool mouseIsOverOption                    = parameters.GetInputParameters<bool>();
        GameObject controlLabel                   = parameters.GetInputParameters<GameObject>();

        CubeRarity rarity                         = CubeRarity.Undefined;
        uint cubeProperty                         = 0U;
        int indexOfPremiumCubes                   = 0;
        int uniqueCount                           = currentCrate._uniqueInventoryCubes.Count;
        bool cubeIsPremium                        = false;

        if (cubeIndex < uniqueCount)
        {
            cubeProperty = currentCrate._uniqueInventoryCubes[cubeIndex].GetDefinitionID();
            rarity       = currentCrate._uniqueInventoryCubes[cubeIndex].GetRarity();
        }
        else
        {
            cubeIsPremium = true;
            indexOfPremiumCubes = cubeIndex - uniqueCount;
            cubeProperty = currentCrate._premiumInventoryCubes[indexOfPremiumCubes].GetDefinitionID();
            rarity = currentCrate._premiumInventoryCubes[indexOfPremiumCubes].GetRarity();
        }

        CubeTypeData cube_tbl_data                = CubeTypeRepository.GetCubeTypeData(new CubeTypeID(cubeProperty));
        // Stats are hidden only for a premium cube when neither the crate's premium content is
        // unlocked nor the player is premium.
        bool showCubeStats                        = currentCrate.IsPremiumUnlocked() ||
                                                    (cubeIsPremium && FrameTicker.IsPremium()) ||
                                                    ! cubeIsPremium;

        if (mouseIsOverOption)
        {
            _openSalvageCrateScreen.ToggleCubeHintPopupOn(true, cubeIndex, controlLabel, showCubeStats);
            _openSalvageCrateScreen.SetCubeHintPopupInfo(cube_tbl_data, rarity);
        }
        else
        {
            _openSalvageCrateScreen.ToggleCubeHintPopupOn(false, cubeIndex, null, false);
        }
    }

    /// <summary>
    /// Announces every premium cube of the current crate once, on the first tick it is current, and then processes the
    /// next pending notification.
    /// </summary>
    public void Tick(TimeSpan timeDelta)
    {
        // Nothing runs without a display that is active and a current crate.
        if ( ! HasScreen() || ! _openSalvageCrateScreen.IsActive() || ! HasCurrentCrate())
        {
            return;
        }

        CrateData currentInvCrate = GetCurrentInventoryCrate();

        int numUniqueCubes = currentInvCrate._uniqueInventoryCubes.Count;
        int numCubesInCrate = currentInvCrate._uniqueInventoryCubes.Count + currentInvCrate._premiumInventoryCubes.Count;
        // The reference comparison makes this loop run only on the first tick after the current
        // crate changes. Only premium cubes, those at index numUniqueCubes or above, are
        // announced.
        for (int cubeIndex = 0; cubeIndex < numCubesInCrate && currentInvCrate != _announcedCrate; cubeIndex++)
        {
            if (cubeIndex >= numUniqueCubes)
            {
                int indexOfPremiumCubes = cubeIndex - numUniqueCubes;
                uint cube_prop = currentInvCrate._premiumInventoryCubes[indexOfPremiumCubes].GetDefinitionID();
                CubeTypeData cube_tbl_data = CubeTypeRepository.GetCubeTypeData(new CubeTypeID(cube_prop));
                string cubeNameStrKey = StringTable.Instance.GetString(cube_tbl_data.nameStrKey);
                uint cubeQuantity = currentInvCrate._premiumInventoryCubes[indexOfPremiumCubes].GetQuantity();
                CubeRarity rarity = currentInvCrate._premiumInventoryCubes[indexOfPremiumCubes].GetRarity();

                CubeRevealed.Invoke(cubeNameStrKey, cubeQuantity, rarity);
            }
        }
        // Marks the crate as announced, so later ticks skip the loop for it.
        _announcedCrate = currentInvCrate;

        // The notification queue is advanced on every active tick, whether or not anything was
        // announced.
        CommandBuilder.Build<ProcessNextPendingCommand>().Inject(new TimeSpanRequest("ENGINE_NOTIFICATIONS_QUEUE")).Execute();
    }

    public void FlushLastCrate(IPlayMakerDataRequest request)
    {
        Utility.Console.Log("Consuming crate: " + _lastProvidedCrate.ToString());
        // Saves _lastProvidedCrate as consumed, the crate recorded by the advance action.
        CrateSaveService saveService = ServiceRequests.Create<CrateSaveService, CrateNameRequest>(new CrateNameRequest(_lastProvidedCrate));
        saveService.SetAnswer(new ServiceAnswer<bool>(success => Utility.Console.Log("Last crate consumed"),
                                                      ErrorDialogueService.ShowServiceError))
                   .Execute();

        ShowLoadingScreen();

        // The PlayMaker request is answered only after the inventory refresh completes, not after
        // the save; the loading screen covers that wait.
        CubeInventory.RefreshInventory(() =>
        {
            request.AssignResults(new FlushLastCrateAndInventoryRequestReturn());
            request.Execute();
            HideLoadingScreen();
        });
    }

    public void CanProceedToNextCrate(IPlayMakerDataRequest request)
    {
        // True only after both the consume save and the refetch of the advance step have answered,
        // or after FetchCratesRoutine has set both flags.
        if (_canProceedToNextCrate && _readyForMorePrompts)
        {
            request.AssignResults(new CanProceedToNextCrateRequestReturn(true));
        }
        else
        {
            request.AssignResults(new CanProceedToNextCrateRequestReturn(false));
        }

        request.Execute();
    }

    public void GetCratesRemaining(IPlayMakerDataRequest request)
    {
        var answer = new ServiceAnswer<List<CrateData>>(crateList =>
        {
            // Reports the count of crates the service returns, with no adjustment for a crate
            // being consumed.
            request.AssignResults(new GetNumCratesRemainingRequestResult(crateList.Count));
            request.Execute();
        }, ErrorDialogueService.ShowServiceError);

        ServiceRequests.Create<CrateFetchService>()
                       .SetAnswer(answer)
                       .Execute();
    }

    #region Support functions

    CrateData GetCurrentInventoryCrate()
    {
        return _currentInventoryCrate;
    }

    void OnFinishedReached(PlayMakerCommandParameters parameters)
    {
        // Clearing the crate first is what lets OnHide accept the hide requested next.
        _currentInventoryCrate = null;
        ScreenNavigator.HideCurrentScreen(true);
    }

    void ConsumeCrate(string crateID)
    {
        string consumedCrate = crateID;
        CrateSaveService saveService = ServiceRequests.Create<CrateSaveService, CrateNameRequest>(new CrateNameRequest(_lastProvidedCrate));
        saveService.SetAnswer(new ServiceAnswer<bool>(success =>
        {
            Utility.Console.Log(consumedCrate + " has been consumed");
            // Consume success opens half of the advance gate; OnQueryInventoryCrates opens the
            // other half.
            _canProceedToNextCrate = true;
        }, ErrorDialogueService.ShowServiceError)).Execute();
    }

    void OnQueryInventoryCrates(List<CrateData> nextCrates)
    {
        _currentInventoryCrate = null;

        // The crate of interest is the first one in the set, unless that is the crate just provided.
        CrateData nextCrate = null;
        // With crates [A, B] where A was just provided, B is chosen. With [A] alone, A is still
        // chosen because there is no other. An empty list leaves no current crate.
        if(nextCrates.Count > 0)
        {
            nextCrate = nextCrates[0];
            if (nextCrate._uniqueID.CompareTo(_lastProvidedCrate) == 0 && nextCrates.Count > 1)
            {
                nextCrate = nextCrates[1];
            }
        }
        _currentInventoryCrate = nextCrate;

        _readyForMorePrompts = true;
    }

    void GetCubeGameObjects(IPlayMakerDataRequest request)
    {
        var result = new GetCubeGameObjectsRequestReturnResult();
        // A fixed eight slots are reported, matching the eight slots cleared in
        // RemoveGeneratedCubeGameObjectsFromScene.
        result.cubeGameObjects = Array.CreateInstance(typeof(GameObject), 8);

        var numberOfCubesInCrate = 0;
        for (var i = 0; i < 8; i++)
        {
            result.cubeGameObjects.SetValue(_generatedCubes.GetInstantiatedCube(i), i);

            // Unity's object-to-bool conversion counts only slots holding a live object, so
            // destroyed cubes are not counted.
            if (_generatedCubes.GetInstantiatedCube(i))
            {
                ++numberOfCubesInCrate;
            }
        }

        // The count is split evenly by integer division, so 6 cubes report 3 regular and 3
        // premium, and 5 report 2 and 2.
        result.numberOfRegularCubesInCrate = numberOfCubesInCrate/2;
        result.numberOfPremiumCubesInCrate = numberOfCubesInCrate/2;

        request.AssignResults(result);
        request.Execute();
    }

    void HasMoreCratesLeft(IPlayMakerDataRequest request)
    {
        IPlayMakerDataRequest specificRequest = request;
        var answer = new ServiceAnswer<List<CrateData>>(crates =>
        {
            bool hasMoreCrates = crates.Count > 0;
            int size = crates.Count;

            specificRequest.AssignResults(new HasMoreCratesLeftRequestReturn(hasMoreCrates, size));
            specificRequest.Execute();
        }, ErrorDialogueService.ShowServiceError);

        var queryRequest = ServiceRequests.Create<CrateFetchService>();
        queryRequest.SetAnswer(answer).Execute();
    }

    void GetCubeRarity(IPlayMakerDataRequest request)
    {
        GetCubeRarityRequestInputParameters rarityInputs = request.GetInputParameters<GetCubeRarityRequestInputParameters>();
        CrateData currentInvCrate = GetCurrentInventoryCrate();

        var cube = new CrateData.CubeInfo();
        currentInvCrate.GetCubeInfo(rarityInputs.CubeIndex, ref cube);

        request.AssignResults(new GetCubeRarityRequestResult(cube.Rarity));
        request.Execute();
    }

    void GetCubeQuantity(IPlayMakerDataRequest request)
    {
        GetCubeQuantityRequestInputParameters requestInputs = request.GetInputParameters<GetCubeQuantityRequestInputParameters>();
        CrateData currentInvCrate = GetCurrentInventoryCrate();

        uint quantity = 0;
        int numUniqueCubes = currentInvCrate._uniqueInventoryCubes.Count;

        if (requestInputs.CubeIndex < numUniqueCubes)
        {
            quantity = currentInvCrate._uniqueInventoryCubes[requestInputs.CubeIndex].GetQuantity();
        }
        else
        {
            int indexOfPremium = requestInputs.CubeIndex - numUniqueCubes;
            quantity = currentInvCrate._premiumInventoryCubes[indexOfPremium].GetQuantity();
        }

        request.AssignResults(new GetCubeQuantityRequestResult(quantity));
        request.Execute();
    }

    void RemoveGeneratedCubeGameObjectsFromScene()
    {
        // Destroys every live cube object in the eight slots, then clears the store so no slot
        // keeps a destroyed reference.
        for(int i = 0; i < 8; ++i)
        {
            var cube = _generatedCubes.GetInstantiatedCube(i);

            if (cube)
            {
                UnityEngine.Object.Destroy(cube);
            }
        }
        _generatedCubes.Clear();
    }
    #endregion

    #region MemberData
    OpenSalvageCrateDisplay _openSalvageCrateScreen;

    GeneratedCubes _generatedCubes;

    CrateData _currentInventoryCrate;

    /// <summary>
    /// Last crate whose premium cubes Tick has announced; it is compared by reference.
    /// </summary>
    CrateData _announcedCrate;

    GameObject _waitingUIGameObject;

    /// <summary>
    /// Both flags start true, so the first crate needs no advance step before proceeding.
    /// </summary>
    bool _canProceedToNextCrate = true;

    bool _readyForMorePrompts = true;
    #endregion
}
