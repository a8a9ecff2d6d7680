/*
 * Drives retries of pending purchase requests and applies their results. A new request sets a
 * retry count that Tick spends at ten-second intervals. Each retry sends a PurchaseRequest guarded
 * by a lock that the success and failure handlers release. Confirmed purchases update premium,
 * cube counts and crates, and crates start a coroutine that syncs crates, shows the crate screen
 * and then grants awarded cubes. A single loading panel, built on first use, is shown while work
 * is pending and hidden when retries end or a step completes.
 */
using System.Collections;
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using Svelto.Ticker;
using UnityEngine;
using Utility;

internal sealed class PurchaseRetryTicker : ITickable 
{ 
    public PurchaseRetryTicker()
    {
    }

    public void Tick(float deltaSec)
    {
        // The timer runs only while retries remain; at zero it resets to 10 s, retries and spends
        // one retry, so ten retries span about 90 s after the first.
        if (_numOfRetries > 0)
        {
            if (_timeTillLogRetry <= 0)
            {
                _timeTillLogRetry = 10f;
                ProcessQueueOrPostNothing();
                _numOfRetries--;
            }
            else
            {
                _timeTillLogRetry -= deltaSec;
            }
        }
    }

    public void SetRetrying(bool requestJustCame)
    {
        // Zeroing the timer makes the next Tick retry at once.
        _timeTillLogRetry = 0;
        if (requestJustCame)
        {
            // A count already in progress is kept rather than reset to 10.
            if (_numOfRetries == 0)
            {
                _numOfRetries = 10;
            }

            PostDisturbSocketRequest(StringLookup.Get(-1237777478));
        }
        else
        {
            //if it is not a new request
            PostDisturbSocketRequest(StringLookup.Get(-1237777530));
            // A request that is not new allows exactly one retry, replacing any remaining count.
            _numOfRetries = 1;
        }
    }

    public ITask CreatePurchaseTask()
    {
        PurchaseRequest purchaseService = RequestFactory.Create<PurchaseRequest>();

        purchaseService.SetAnswer(
            new ServiceAnswer<FasterList<PurchaseRequestData>>(OnPurchasesConfirmed, OnPurchaseFailed));

        // The request is only built here, with the same answer handlers; the caller runs it.
        return purchaseService as ITask;
    }

    void ProcessQueueOrPostNothing()
    {
        //ok this check is needed because of a race condition, 
        //think about when the user is spamming the purchase button, it is possible that multiple real purchases or multiple
        //fake purchases are done, they both invoke the retry, hence 2 of them.
        if (_retryLock == false)
        {
            Console.Log("RETRYING PURCHASE " + _numOfRetries);

            _retryLock = true;
            
            PurchaseRequest purchaseService = RequestFactory.Create<PurchaseRequest>();

            purchaseService.SetAnswer(
                new ServiceAnswer<FasterList<PurchaseRequestData>>(OnPurchasesConfirmed, OnPurchaseFailed));
            
            purchaseService.Execute();        
        }
    }

    void OnPurchasesConfirmed(FasterList<PurchaseRequestData> dataList)
    {
        Console.Log("PURCHASE CONFIRMED " + _numOfRetries);

        if (dataList.Count > 0)
        {
            // Any confirmed item ends further retries. An empty list leaves the count, so Tick
            // keeps retrying.
            _numOfRetries = 0;

            int totalCrates = 0;

            Dictionary<string, object> purchasedDonation = null;

            for (int index = 0; index < dataList.Count; index++)
            {
                PurchaseRequestData purchaseRequestData = dataList[index];
            
                switch (purchaseRequestData.ShopItemType)
                {
                    case ShopItemType.Premium:
                    case ShopItemType.PremiumForLife:
                        PremiumHandler.OnPremiumPurchaseSuccess(purchaseRequestData.premiumPurchaseResponse);
                        break;
                    case ShopItemType.Crate:
                        // Assigned, not summed: with several crate entries, the last one's total
                        // is used.
                        totalCrates = purchaseRequestData.totalCrates;
                        break;
                    case ShopItemType.Cube:
                        foreach (var kvp in purchaseRequestData.newCubeTotals)
                        {
                            CubeInventory.SetCubeCountFromPurchase(new CubeTypeID(kvp.Key), kvp.Value);
                        }
                        // Likewise the last cube entry's awards are kept. They are granted only
                        // through the crate sequence, so without crates they are not passed on.
                        purchasedDonation = purchaseRequestData.cubesAwarded; 
                        break;
                }
            }

            if (totalCrates > 0)
            {
                LoadSmallCrateSequence(totalCrates, purchasedDonation);
            }
        }

        // The panel stays up while retries remain, and the lock is released on every confirmation.
        if (_numOfRetries == 0)
        {
            hideLockDown();
        }

        _retryLock = false;
    }

    void LoadSmallCrateSequence(int numCrates, Dictionary<string, object> donatedCubes)
    {       
        AnalyticsEvents.LogIntString(numCrates);
        
        TaskRunner.Instance.Run(LoadSmallCrateRewardSequence(donatedCubes));
    }

    IEnumerator LoadSmallCrateRewardSequence(Dictionary<string, object> donatedCubes)
    {
        int syncedCount = 0;

        PostDisturbSocketRequest(StringLookup.Get(-1237777530));

        // The panel stays shown until the crate fetch finishes; on failure, the error dialog's
        // callback can show it again.
        yield return RequestSequencer.FetchCratesRoutine(HandleSyncFailure);

        hideLockDown();

        IServiceAnswer<List<CrateData>> syncAnswer = new ServiceAnswer<List<CrateData>>(
            crates => syncedCount = crates.Count, HandleSyncError);

        CrateFetchService syncRequest = ProfileRequestFactory.Create<CrateFetchService>();
        syncRequest.SetAnswer(syncAnswer);

        // syncedCount is set only by the success callback, so the crate screen opens with 0
        // otherwise.
        yield return syncRequest;

        RequestSequencer.OpenScreen(syncedCount);

        // Cubes are granted only after the crate screen closes, and the routine ends once the
        // reward store is idle.
        while (RequestSequencer.IsActive())
        {
            yield return null;
        }

        if (donatedCubes != null)
        {
            RewardStore.AddRewards(donatedCubes);
        }

        while (RewardStore.IsBusy())
        {
            yield return null;
        }

        yield return null;
    }

    void HandleSyncFailure(ServiceBehaviour behaviour)
    {
        ErrorDialogueService.ShowServiceError(behaviour, ShowSyncLoading);
    }

    void HandleSyncError(ServiceBehaviour behaviour)
    {
        ErrorDialogueService.ShowServiceError(behaviour, ShowSyncLoadingRetry);
    }

    void ShowSyncLoading()
    {
        PostDisturbSocketRequest(StringLookup.Get(-1237777530));
    }

    void ShowSyncLoadingRetry()
    {
        PostDisturbSocketRequest(StringLookup.Get(-1237777530));
    }

    void OnPurchaseFailed(ServiceBehaviour behaviour)
    {
        // Failure releases the lock and hides the panel but leaves _numOfRetries, so Tick keeps
        // retrying.
        _retryLock = false;
        
        hideLockDown();
        
        ErrorDialogueService.ShowServiceError(behaviour);
    }

    void PostDisturbSocketRequest(string notificationTextId)
    {
        // The panel is built once and its text is set only then; later calls show it again with
        // that first text.
        if (_disturbLoadingScreen == null)
        {
            _disturbLoadingScreen = GameObjectFactory.Build("GenericLoadingPanel");
            _disturbLoadingScreen.GetComponent<GenericLoadingScreen>().text = StringTableBase<StringTable>.Instance.GetString(notificationTextId);
        }

        _disturbLoadingScreen.gameObject.SetActive(true);
    }

    void hideLockDown()
    {
        // Unity's object test also treats a destroyed panel as absent.
        if (_disturbLoadingScreen)
        {
            _disturbLoadingScreen.gameObject.SetActive(false);
        }
    }
    
    [Inject]
    public IServiceRequestFactory RequestFactory 
	{ private get; set; }
    
    [Inject]
    public PremiumPurchaseHandler PremiumHandler 
    { private get; set; }
    
    [Inject]
    public IGameObjectFactory GameObjectFactory 
    { private get; set; }

    [Inject]
    public CubeInventory CubeInventory 
    { private get; set; }

    [Inject]
    public SalvageCrateScreenPresenter RequestSequencer 
    { private get; set; }
    
    [Inject]
    public IServiceRequestFactory ProfileRequestFactory 
    { private get; set; }
    
    [Inject]
    internal ProfileService2 RewardStore { private get; set; }

    
    int _numOfRetries;

    GameObject _disturbLoadingScreen;

    float _timeTillLogRetry;

    bool _retryLock;
}
