/*
 * Loads the rarity table for every cube type, keyed by cube id, and keeps it in a static cache so
 * later requests finish without the network. When the cache is filled, Execute answers from it and
 * completes at once; otherwise the base request runs. ParseResponse builds the table, stores it
 * and calls Complete, which marks the task done at full progress and fires the OnDone callbacks.
 * Callers get a read-only wrapper over the cached dictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;
using Loot;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class CubeRarityRequest : MaintenanceAwareRequest<ReadOnlyDictionary<uint, CubeRarityData>>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ReadOnlyDictionary<uint, CubeRarityData>>, ICubeRarityRequest
{
    private Action<bool> onComplete;

    private bool done;

    private float progress;

    public CubeRarityRequest()
        : base(StringLookup.Get(-1237742382), StringLookup.Get(-1237760049), 3) {}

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

    protected override byte GetOperationCode()
    {
        return 79;
    }

    public override void Execute()
    {
        // A null cache means no response has been parsed yet, so the base implementation runs.
        if (FriendListState.CachedCubeRarities == null)
        {
            base.Execute();
        }
        else
        {
            if (this.GetAnswer() != null && this.GetAnswer().succeed != null)
            {
                this.GetAnswer().succeed(new ReadOnlyDictionary<uint, CubeRarityData>(FriendListState.CachedCubeRarities));
            }
            this.Complete();
        }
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

    /// <summary>
    /// Callbacks are combined, so each registered one fires on completion; one added after
    /// completion is not called by this method.
    /// </summary>
    public IAbstractTask OnDone(Action<bool> callback)
    {
        this.onComplete = (Action<bool>)Delegate.Combine(this.onComplete, callback);
        return this;
    }

    protected override OperationRequest CreateOperationRequest()
    {
        return new OperationRequest
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = this.GetOperationCode()
        };
    }

    protected override ReadOnlyDictionary<uint, CubeRarityData> ParseResponse(OperationResponse response)
    {
        Dictionary<uint, CubeRarityData> dictionary = new Dictionary<uint, CubeRarityData>();
        // Parameter 1 maps hexadecimal cube id strings to per-cube tables; a value of another type
        // makes the cast throw.
        foreach (KeyValuePair<string, Hashtable> current in (Dictionary<string, Hashtable>)response.Parameters[1])
        {
            uint cubeId;
            // Ids parse as hex, so a key of "1A" becomes cube id 26; an unparsable key throws
            // before the try and is not wrapped.
            if (!uint.TryParse(current.Key, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out cubeId))
            {
                throw new Exception(StringLookup.Get(-1237760020));
            }
            Hashtable hashtable = current.Value;
            try
            {
                CubeRarity rarity;
                string text = Convert.ToString(hashtable[StringLookup.Get(-1237760200)]);
                // The rarity field must equal one of five known strings; any other value throws,
                // and the catch below rewraps it.
                if (text.Equals(StringLookup.Get(-1237760211)))
                {
                    rarity = CubeRarity.Common;
                }
                else if (text.Equals(StringLookup.Get(-1237760174)))
                {
                    rarity = CubeRarity.Uncommon;
                }
                else if (text.Equals(StringLookup.Get(-1237760191)))
                {
                    rarity = CubeRarity.Rare;
                }
                else if (text.Equals(StringLookup.Get(-1237760140)))
                {
                    rarity = CubeRarity.Epic;
                }
                else
                {
                    if (!text.Equals(StringLookup.Get(-1237760129)))
                    {
                        throw new Exception(StringLookup.Get(-1237760145));
                    }
                    rarity = CubeRarity.Legendary;
                }
                // A missing key reads as null, which Convert turns into 0, false or an empty
                // string; values that cannot be converted throw.
                uint maximumCost = Convert.ToUInt32(hashtable[StringLookup.Get(-1237760328)]);
                uint minimumCost = Convert.ToUInt32(hashtable[StringLookup.Get(-1237760340)]);
                int numberOfCubesPerCube = Convert.ToInt32(hashtable[StringLookup.Get(-1237760302)]);
                bool canDrop = Convert.ToBoolean(hashtable[StringLookup.Get(-1237760314)]);
                bool canDropInPvE = Convert.ToBoolean(hashtable[StringLookup.Get(-1237760270)]);
                bool canDropInPvP = Convert.ToBoolean(hashtable[StringLookup.Get(-1237760276)]);
                string tid = Convert.ToString(hashtable[StringLookup.Get(-1237760494)]);
                // Two keys differing only in letter case, such as "1a" and "1A", parse to the same
                // id and make Add throw, which the catch wraps.
                dictionary.Add(cubeId, new CubeRarityData(tid, rarity, maximumCost, minimumCost, numberOfCubesPerCube, canDrop, canDropInPvE, canDropInPvP));
            }
            catch (Exception e)
            {
                // Any failure for an entry is rethrown with the cube id appended and the original
                // as inner exception, aborting the whole parse.
                throw new Exception(StringLookup.Get(-1237760507) + cubeId, e);
            }
        }
        // The cache is replaced only after every entry parsed, so a failing response leaves any
        // earlier table in place.
        FriendListState.CachedCubeRarities = dictionary;
        this.Complete();
        return new ReadOnlyDictionary<uint, CubeRarityData>(FriendListState.CachedCubeRarities);
    }

    private void Complete()
    {
        this.SetDone(true);
        this.SetProgress(1f);
        if (this.onComplete != null)
        {
            this.onComplete(true);
        }
    }
}
