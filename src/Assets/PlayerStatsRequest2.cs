/*
 * Fetches three player counters (battles played, battles won and chests opened) and caches them in
 * shared static state. Execute answers from the cached values when present, otherwise re-parses a
 * cached raw response, and only otherwise runs the base request; ParseResponse fills both caches.
 * Each path that finishes locally marks the task done at full progress, calls the answer's success
 * callback and then the OnDone callbacks. ResetCache clears both caches so the next Execute runs
 * the base request.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class PlayerStatsRequest2 : MaintenanceAwareRequest<CounterSet>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<CounterSet>, IPlayerStatsRequest
{
    private Action<bool> onComplete;

    private bool done;

    private float progress;

    public PlayerStatsRequest2() 
        : base(StringLookup.Get(-1237742382), StringLookup.Get(-1237761495), 3)
    {
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    private void AddOnComplete(Action<bool> callback)
    {
        this.onComplete = (Action<bool>)Delegate.Combine(this.onComplete, callback);
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    private void RemoveOnComplete(Action<bool> callback)
    {
        this.onComplete = (Action<bool>)Delegate.Remove(this.onComplete, callback);
    }

    public bool isDone
    {
        get
        {
            return this.done;
        }
    }

    private void SetDone(bool value)
    {
        this.done = value;
    }

    public float GetProgress()
    {
        return this.progress;
    }

    private void SetProgress(float value)
    {
        this.progress = value;
    }

    public IAbstractTask OnDone(Action<bool> callback)
    {
        this.onComplete = (Action<bool>)Delegate.Combine(this.onComplete, callback);
        return this;
    }

    protected override byte GetOperationCode()
    {
        return 5;
    }

    protected override OperationRequest CreateOperationRequest()
    {
        return new OperationRequest
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = this.GetOperationCode()
        };
    }

    /// <summary>
    /// The snapshot is created on first use, so ParseResponse, which runs after this Execute, can
    /// write its fields.
    /// </summary>
    public override void Execute()
    {
        if (FriendListState.CachedStats == null)
        {
            FriendListState.CachedStats = new StatsSnapshot();
        }
        // FirstValue alone decides the fast path; SecondValue and ThirdValue are read with .Value
        // and are expected to be set alongside it, as ParseResponse does.
        if (FriendListState.CachedStats.FirstValue != null)
        {
            CounterSet cached = new CounterSet();
            cached.BattlesPlayed = FriendListState.CachedStats.FirstValue.Value;
            cached.BattlesWon = FriendListState.CachedStats.SecondValue.Value;
            cached.ChestsOpened = FriendListState.CachedStats.ThirdValue.Value;
            this.SetDone(true);
            this.SetProgress(1f);
            if (this.GetAnswer() != null && this.GetAnswer().succeed != null)
            {
                this.GetAnswer().succeed(cached);
            }
            if (this.onComplete != null)
            {
                this.onComplete(true);
            }
        }
        else if (FriendListState.CachedStatsData != null && FriendListState.CachedStatsData.ContainsKey(StringLookup.Get(-1237761472)))
        {
            CounterSet stored = this.ParseStats(FriendListState.CachedStatsData);
            this.SetDone(true);
            this.SetProgress(1f);
            if (this.GetAnswer() != null && this.GetAnswer().succeed != null)
            {
                this.GetAnswer().succeed(stored);
            }
            if (this.onComplete != null)
            {
                this.onComplete(true);
            }
        }
        else
        {
            base.Execute();
        }
    }

    /// <summary>
    /// Clears the raw data and all three snapshot values; the snapshot object itself stays and must
    /// already exist.
    /// </summary>
    public void ResetCache()
    {
        FriendListState.CachedStatsData = null;
        FriendListState.CachedStats.FirstValue = null;
        FriendListState.CachedStats.SecondValue = null;
        FriendListState.CachedStats.ThirdValue = null;
    }

    /// <summary>
    /// The raw parameter 1 dictionary is stored, so a later Execute can serve it without another
    /// request.
    /// </summary>
    protected override CounterSet ParseResponse(OperationResponse response)
    {
        CounterSet stats = this.ParseStats((Dictionary<string, Hashtable>)response.Parameters[1]);
        FriendListState.CachedStatsData = (Dictionary<string, Hashtable>)response.Parameters[1];
        FriendListState.CachedStats.FirstValue = stats.BattlesPlayed;
        FriendListState.CachedStats.SecondValue = stats.BattlesWon;
        FriendListState.CachedStats.ThirdValue = stats.ChestsOpened;
        CounterSet result = new CounterSet();
        // Unlike ParseStats, these lines index the stats entry directly, so a response lacking it
        // throws KeyNotFoundException here after the caches were already written.
        result.BattlesPlayed = Convert.ToInt32(FriendListState.CachedStatsData[StringLookup.Get(-1237761472)][StringLookup.Get(-1237761412)]);
        result.BattlesWon = Convert.ToInt32(FriendListState.CachedStatsData[StringLookup.Get(-1237761472)][StringLookup.Get(-1237761439)]);
        result.ChestsOpened = Convert.ToInt32(FriendListState.CachedStatsData[StringLookup.Get(-1237761472)][StringLookup.Get(-1237761660)]);
        // Only the OnDone callbacks are called here; the answer's success callback is not invoked
        // on this path.
        this.SetDone(true);
        this.SetProgress(1f);
        if (this.onComplete != null)
        {
            this.onComplete(true);
        }
        return result;
    }

    /// <summary>
    /// Reads the three counters from one named entry of the stats dictionary; when that entry is
    /// missing, the counters keep their default values.
    /// </summary>
    private CounterSet ParseStats(Dictionary<string, Hashtable> data)
    {
        CounterSet stats = new CounterSet();
        if (data.ContainsKey(StringLookup.Get(-1237761472)))
        {
            stats.BattlesPlayed = Convert.ToInt32(data[StringLookup.Get(-1237761472)][StringLookup.Get(-1237761412)]);
            stats.BattlesWon = Convert.ToInt32(data[StringLookup.Get(-1237761472)][StringLookup.Get(-1237761439)]);
            stats.ChestsOpened = Convert.ToInt32(data[StringLookup.Get(-1237761472)][StringLookup.Get(-1237761660)]);
        }
        return stats;
    }
}
