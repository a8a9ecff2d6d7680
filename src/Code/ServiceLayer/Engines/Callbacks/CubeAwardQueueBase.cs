/*
 * Holds pending cube awards in a time-ordered queue and passes each item's cube counts (outer key
 * an int id, inner key a cube type ID) to the subclass through ProcessCubeCounts. UpdateQueue
 * advances an internal clock and releases at most one due item per call. A cube observer event
 * flushes the whole queue at once. StartObserving must run before StopObserving, which otherwise
 * dereferences a null observer.
 */
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.Observer;

internal abstract class CubeAwardQueueBase
{
    protected Dictionary<int, CubeAwardItem> awardItemsById = new Dictionary<int, CubeAwardItem>();
    protected LinkedList<CubeAwardItem> awardQueue = new LinkedList<CubeAwardItem>();

    float _elapsedTime;
    CubeObserver _cubeObserver;

    [Inject]
    public ObserverFactory ObserverFactory
    { private get; set; }

    protected abstract void ProcessCubeCounts(Dictionary<int, Dictionary<uint, uint>> cubeCounts);

    public void UpdateQueue(float deltaSec)
    {
        _elapsedTime += deltaSec;

        // Only the head is checked. Every item is due at enqueue time plus 5, so later items never
        // come due earlier: an item enqueued at 2.0 is due at 7.0.
        if (awardQueue.Count > 0 && _elapsedTime >= awardQueue.First.Value.GetAwardTime())
        {
            Dictionary<int, Dictionary<uint, uint>> cubeCounts = awardQueue.First.Value.GetCubeCounts();
            ProcessCubeCounts(cubeCounts);
            DequeueFirst();
        }
    }

    protected void StartObserving()
    {
        _cubeObserver = new CubeObserver(ObserverFactory);
        _cubeObserver.AddAction(new ObserverAction<int>(OnCubeObserved));
    }

    protected void StopObserving()
    {
        _cubeObserver.RemoveAction(new ObserverAction<int>(OnCubeObserved));
        _cubeObserver = null;
    }

    protected void OnCubeObserved(ref int value)
    {
        // The count is captured up front because DequeueFirst shrinks the queue on every pass.
        for (int count = awardQueue.Count, i = 0; i < count; i++)
        {
            Dictionary<int, Dictionary<uint, uint>> cubeCounts = awardQueue.First.Value.GetCubeCounts();
            ProcessCubeCounts(cubeCounts);
            DequeueFirst();
        }
    }

    /// <summary>
    /// Adds one per entry to cubeCounts[id][cube type ID] and creates the inner map on first use,
    /// so repeated calls accumulate. Empty entries leave cubeCounts untouched, without even adding
    /// the id.
    /// </summary>
    protected void CountCubes(int id, FasterList<ChunkDamageEntry> entries, Dictionary<int, Dictionary<uint, uint>> cubeCounts)
    {
        for (int i = 0; i < entries.Count; i++)
        {
            ChunkDamageEntry entry = entries[i];

            Dictionary<uint, uint> countsById = null;
            if (!cubeCounts.TryGetValue(id, out countsById))
            {
                countsById = new Dictionary<uint, uint>();
                cubeCounts.Add(id, countsById);
            }

            uint cubeId = entry.GetCubeInfo().cubeType.ID;
            if (!countsById.ContainsKey(cubeId))
            {
                countsById.Add(cubeId, 0u);
            }

            countsById[cubeId] = countsById[cubeId] + 1u;
        }
    }

    protected void RemoveAward(CubeAwardItem item)
    {
        item.SetAwardTime(-1f);
        awardQueue.Remove(item);
    }

    void DequeueFirst()
    {
        awardQueue.First.Value.SetAwardTime(-1f);
        awardQueue.RemoveFirst();
    }

    protected void EnqueueAward(CubeAwardItem item)
    {
        // The due time is measured on the same clock that UpdateQueue advances.
        item.SetAwardTime(_elapsedTime + 5f);
        awardQueue.AddLast(item);
    }
}
