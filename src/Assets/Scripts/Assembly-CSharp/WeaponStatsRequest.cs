/*
 * Fetches per-weapon stats from the server and stores them in FriendListState.CachedWeaponStats.
 * Once that cache is set, later requests answer from it without a round trip. Execute either sends
 * the operation through the base request or, when the cache exists, calls the success callback
 * directly. Both paths end in NotifyCompleted, which marks the task done, sets progress to 1 and
 * raises Completed. ParseResponse turns the response's string-keyed table of hashtables into
 * int-keyed WeaponStatsData, reading each field by key and using a default when the key is absent.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class WeaponStatsRequest : MaintenanceAwareRequest<IDictionary<int, WeaponStatsData>>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<IDictionary<int, WeaponStatsData>>, IStatsRequest
{
    /// <summary>
    /// _isDone and _progress change only in NotifyCompleted; until then they read false and 0.
    /// </summary>
    private bool _isDone;

    private float _progress;

    public WeaponStatsRequest()
        : base(StringLookup.Get(-1237742382), StringLookup.Get(-1237794992), 3)
    {
    }

    /// <summary>
    /// Subscribers are only ever called with true by the code here.
    /// </summary>
    private event Action<bool> Completed;

    public bool isDone
    {
        get
        {
            return _isDone;
        }
    }

    private void SetDone(bool done)
    {
        _isDone = done;
    }

    public float GetProgress()
    {
        return _progress;
    }

    private void SetProgress(float progress)
    {
        _progress = progress;
    }

    public IAbstractTask SubscribeCompleted(Action<bool> callback)
    {
        // Handlers accumulate: subscribing twice means being called twice.
        Completed += callback;
        return this;
    }

    protected override byte GetOperationCode()
    {
        return 47;
    }

    protected override OperationRequest CreateOperationRequest()
    {
        // The request carries an empty parameter dictionary, so the operation code alone
        // identifies it.
        return new OperationRequest
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = GetOperationCode()
        };
    }

    public override void Execute()
    {
        // With no cached stats, the base class sends the request, and the result is built in
        // ParseResponse.
        if (FriendListState.CachedWeaponStats == null)
        {
            base.Execute();
        }
        else
        {
            // The success callback is optional; if there is no answer or no succeed handler, only
            // completion is signalled.
            if (GetAnswer() != null && GetAnswer().succeed != null)
            {
                GetAnswer().succeed(new ReadOnlyDictionary<int, WeaponStatsData>(FriendListState.CachedWeaponStats));
            }
            NotifyCompleted();
        }
    }

    private void NotifyCompleted()
    {
        SetDone(true);
        SetProgress(1f);
        if (Completed != null)
        {
            Completed(true);
        }
    }

    protected override IDictionary<int, WeaponStatsData> ParseResponse(OperationResponse response)
    {
        Dictionary<int, WeaponStatsData> stats = new Dictionary<int, WeaponStatsData>();
        // Parameter 1 must be a Dictionary<string, Hashtable>. Each key is a weapon id parsed with
        // int.Parse, so "12" becomes key 12 and a non-numeric key throws FormatException. Keys
        // such as "7" and "07" both map to 7, and the later entry overwrites the earlier one.
        foreach (KeyValuePair<string, Hashtable> entry in (Dictionary<string, Hashtable>)response.Parameters[1])
            stats[int.Parse(entry.Key)] = ParseWeaponStats(entry.Value);
        // The cache is replaced before completion is signalled, so Completed handlers already see
        // the new stats.
        FriendListState.CachedWeaponStats = stats;
        NotifyCompleted();
        return new ReadOnlyDictionary<int, WeaponStatsData>(FriendListState.CachedWeaponStats);
    }

    /// <summary>
    /// All values are passed by position, so their order must match the WeaponStatsData
    /// constructor's parameter order. Missing keys fall back as follows: ReadFloat gives 0, ReadInt
    /// and ReadSingle give the default passed in (0, 1, 0f or 1f), and ReadFloatArray gives an
    /// empty array.
    /// </summary>
    private WeaponStatsData ParseWeaponStats(Hashtable data)
    {
        return new WeaponStatsData(
            ReadInt(data, StringLookup.Get(-1237794954), 0),
            ReadFloat(data, StringLookup.Get(-1237794964)),
            ReadFloat(data, StringLookup.Get(-1237795193)),
            ReadFloat(data, StringLookup.Get(-1237795137)),
            ReadFloat(data, StringLookup.Get(-1237795115)),
            ReadFloat(data, StringLookup.Get(-1237795133)),
            ReadFloat(data, StringLookup.Get(-1237795080)),
            ReadFloat(data, StringLookup.Get(-1237795312)),
            ReadFloat(data, StringLookup.Get(-1237795319)),
            ReadFloat(data, StringLookup.Get(-1237795287)),
            ReadFloat(data, StringLookup.Get(-1237795255)),
            ReadFloat(data, StringLookup.Get(-1237795224)),
            ReadFloat(data, StringLookup.Get(-1237795446)),
            ReadFloat(data, StringLookup.Get(-1237795376)),
            ReadFloat(data, StringLookup.Get(-1237795329)),
            ReadFloat(data, StringLookup.Get(-1237795580)),
            ReadFloat(data, StringLookup.Get(-1237795549)),
            ReadFloat(data, StringLookup.Get(-1237795505)),
            ReadFloat(data, StringLookup.Get(-1237795690)),
            ReadFloat(data, StringLookup.Get(-1237795652)),
            ReadFloat(data, StringLookup.Get(-1237795631)),
            ReadFloat(data, StringLookup.Get(-1237795639)),
            ReadFloat(data, StringLookup.Get(-1237795612)),
            ReadFloat(data, StringLookup.Get(-1237795815)),
            ReadFloat(data, StringLookup.Get(-1237795783)),
            ReadFloat(data, StringLookup.Get(-1237795793)),
            ReadFloat(data, StringLookup.Get(-1237795747)),
            ReadFloat(data, StringLookup.Get(-1237795761)),
            ReadInt(data, StringLookup.Get(-1237795718), 0),
            ReadFloat(data, StringLookup.Get(-1237797992)),
            ReadFloat(data, StringLookup.Get(-1237797965)),
            ReadFloat(data, StringLookup.Get(-1237797935)),
            ReadInt(data, StringLookup.Get(-1237797909), 0),
            ReadInt(data, StringLookup.Get(-1237797897), 1),
            ReadFloat(data, StringLookup.Get(-1237798092)),
            ReadFloat(data, StringLookup.Get(-1237798101)),
            ReadSingle(data, StringLookup.Get(-1237798066), 1f),
            ReadSingle(data, StringLookup.Get(-1237798046), 0f),
            ReadInt(data, StringLookup.Get(-1237798257), 1),
            ReadSingle(data, StringLookup.Get(-1237798228), 0f),
            ReadSingle(data, StringLookup.Get(-1237798179), 0f),
            ReadSingle(data, StringLookup.Get(-1237798200), 1f),
            ReadFloatArray(data, StringLookup.Get(-1237798174)),
            ReadFloat(data, StringLookup.Get(-1237798376)),
            ReadFloat(data, StringLookup.Get(-1237798385)),
            ReadFloat(data, StringLookup.Get(-1237798338)),
            ReadFloat(data, StringLookup.Get(-1237798316)),
            ReadFloat(data, StringLookup.Get(-1237798335)),
            ReadFloat(data, StringLookup.Get(-1237798280)),
            ReadFloat(data, StringLookup.Get(-1237798509)),
            ReadFloat(data, StringLookup.Get(-1237798474)),
            ReadFloat(data, StringLookup.Get(-1237798496)),
            ReadFloat(data, StringLookup.Get(-1237798435)),
            ReadFloat(data, StringLookup.Get(-1237798456)),
            ReadFloat(data, StringLookup.Get(-1237798407)),
            ReadFloat(data, StringLookup.Get(-1237798421)),
            ReadFloat(data, StringLookup.Get(-1237798654)),
            ReadFloat(data, StringLookup.Get(-1237798620)),
            ReadSingle(data, StringLookup.Get(-1237798564), 0f),
            ReadSingle(data, StringLookup.Get(-1237798584), 0f),
            ReadSingle(data, StringLookup.Get(-1237798529), 0f));
    }

    /// <summary>
    /// Convert.ToInt32 rounds rather than truncates a stored double: 2.6 becomes 3, and 2.5 becomes
    /// 2 because it rounds to even.
    /// </summary>
    private static int ReadInt(Hashtable data, string key, int defaultValue)
    {
        if (data.ContainsKey(key))
        {
            return Convert.ToInt32(data[key]);
        }
        return defaultValue;
    }

    /// <summary>
    /// Converting through double accepts any numeric boxed value; for example, a stored int 5
    /// becomes 5f.
    /// </summary>
    private static float ReadFloat(Hashtable data, string key)
    {
        if (data.ContainsKey(key))
        {
            return (float)Convert.ToDouble(data[key]);
        }
        return 0f;
    }

    /// <summary>
    /// Converts straight to float and, unlike ReadFloat, uses the caller's default when the key is
    /// missing.
    /// </summary>
    private static float ReadSingle(Hashtable data, string key, float defaultValue)
    {
        if (data.ContainsKey(key))
        {
            return Convert.ToSingle(data[key]);
        }
        return defaultValue;
    }

    private static float[] ReadFloatArray(Hashtable data, string key)
    {
        if (data.ContainsKey(key))
        {
            // A direct cast, so the stored value must already be a float[]; any other type throws
            // InvalidCastException.
            return (float[])data[key];
        }
        return new float[0];
    }
}
