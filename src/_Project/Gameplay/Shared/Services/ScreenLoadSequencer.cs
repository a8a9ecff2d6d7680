/*
 * Runs a coroutine on the TaskRunner. It fetches salvage crates and, if a crate exists, shows the
 * crate screen and waits until it closes. It then adds any pending rewards and waits until the
 * profile service is no longer busy. Last, it hides the current screen, logs and calls onComplete.
 * The injected services must be set before RunSequence is called.
 */
using System.Collections.Generic;
using Svelto.ServiceLayer;

internal sealed class ScreenLoadSequencer
{
    private IGuiScreenController _screenNavigator;

    private SalvageCrateScreenPresenter _crateScreen;

    private ProfileService2 _profileService;

    private BusyService _busy;

    public ScreenLoadSequencer()
    {
    }

    [Svelto.IoC.Inject]
    public IGuiScreenController ScreenNavigator
    {
        private get
        {
            return _screenNavigator;
        }
        set
        {
            _screenNavigator = value;
        }
    }

    [Svelto.IoC.Inject]
    public SalvageCrateScreenPresenter CrateScreen
    {
        private get
        {
            return _crateScreen;
        }
        set
        {
            _crateScreen = value;
        }
    }

    [Svelto.IoC.Inject]
    public ProfileService2 ProfileService
    {
        private get
        {
            return _profileService;
        }
        set
        {
            _profileService = value;
        }
    }

    [Svelto.IoC.Inject]
    public BusyService Busy
    {
        private get
        {
            return _busy;
        }
        set
        {
            _busy = value;
        }
    }

    public void RunSequence(Dictionary<string, object> dataToLoad, System.Action onStart, System.Action onComplete)
    {
        TaskRunner.Instance.Run(LoadSequence(dataToLoad, onStart, onComplete));
    }

    private System.Collections.IEnumerator LoadSequence(Dictionary<string, object> dataToLoad, System.Action onStart, System.Action onComplete)
    {
        // Suspends until the crate fetch finishes. On a service error the error dialogue is shown,
        // and onStart is passed to it as its callback.
        yield return CrateScreen.FetchCratesRoutine(delegate (ServiceBehaviour behaviour)
        {
            ErrorDialogueService.ShowServiceError(behaviour, onStart);
        });
        if (CrateScreen.HasCurrentCrate())
        {
            CrateScreen.OpenScreen(0);
            // Polls once per frame until the player closes the crate screen.
            while (CrateScreen.IsActive())
            {
                yield return null;
            }
        }
        // An empty dictionary skips AddRewards, but the wait for the busy profile service below
        // still runs.
        if (dataToLoad.Count > 0)
        {
            ProfileService.AddRewards(dataToLoad);
        }
        while (ProfileService.IsBusy())
        {
            yield return null;
        }
        ScreenNavigator.HideCurrentScreen(true);
        Utility.Console.Log(StringLookup.Get(-1237775135));
        // Called only after the current screen has been hidden; a null onComplete would throw
        // here.
        onComplete();
    }
}
