/*
 * Plays Fabric sound events one at a time. An event is posted at once if the last posted event is
 * no longer active; otherwise it is queued. Tick retries the queue head and drops it once it is
 * posted or has waited over 30 seconds.
 */
using System.Collections.Generic;
using Fabric;
using Svelto.Ticker;
using UnityEngine;

internal sealed class SoundEventQueue : ITickable
{
    string _currentEvent;
    readonly Queue<QueuedSoundEvent> _queuedEvents = new Queue<QueuedSoundEvent>();

    public void Tick(float deltaSec)
    {
        if (_queuedEvents.Count > 0)
        {
            QueuedSoundEvent queuedEvent = _queuedEvents.Peek();
            // Only the head is tried each tick. An expired event is discarded without playing.
            if (TryPostEvent(queuedEvent.EventName) || queuedEvent.IsExpired())
            {
                _queuedEvents.Dequeue();
            }
        }
    }

    public void EnqueueSoundEvent(string eventName)
    {
        bool posted = TryPostEvent(eventName);
        if (!posted)
        {
            _queuedEvents.Enqueue(new QueuedSoundEvent(eventName));
        }
    }

    bool TryPostEvent(string eventName)
    {
        // A null _currentEvent means nothing has been posted yet, so posting goes ahead.
        bool isPlaying = _currentEvent != null && EventManager.Instance.IsEventActive(_currentEvent, null);
        if (isPlaying)
        {
            return false;
        }

        _currentEvent = eventName;
        EventManager.Instance.PostEvent(eventName, EventAction.PlaySound);
        return true;
    }

    struct QueuedSoundEvent
    {
        public readonly string EventName;
        public readonly float QueuedTime;

        public QueuedSoundEvent(string eventName)
        {
            EventName = eventName;
            QueuedTime = Time.time;
        }

        public bool IsExpired()
        {
            // Time.time is in seconds: an event queued at 10.0 expires after 40.0.
            return Time.time - QueuedTime > 30f;
        }
    }
}
