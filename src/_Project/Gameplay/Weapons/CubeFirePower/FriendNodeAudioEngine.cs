/*
 * Drives layered looping sounds for each sound node from the force nodes it owns. About every
 * quarter second, Tick works out which force levels (1 to 6) are active for forces owned by the
 * node. It sets an on/off parameter per level, starts or stops each level's loop, faded loop and
 * tail events, and records when each level changed. UpdateFadeVolumes then ramps each faded loop's
 * volume parameter from those change times. When a node's stop dispatcher fires, OnSoundsStopped
 * stops its playing loops and every tail.
 */
using Svelto.ECS;
using Svelto.Ticker;
using UnityEngine;

internal sealed class FriendNodeAudioEngine : SingleNodeEngine<SoundNode>, IEngine, IQueryableNodeEngine, ITickable
{
    /// <summary>
    /// Assigned through the nodesDB setter; Tick and OnSoundsStopped query both sound and force
    /// nodes from it.
    /// </summary>
    private IEngineNodeDB _nodesDB;

    public FriendNodeAudioEngine()
    {
    }

    private IEngineNodeDB GetNodesDB()
    {
        return _nodesDB;
    }

    public IEngineNodeDB nodesDB
    {
        set
        {
            _nodesDB = value;
        }
    }

    protected override void Add(SoundNode val)
    {
        // Remove detaches the same method group, so a removed node no longer reaches
        // OnSoundsStopped.
        val.eventSource.GetStopDispatcher().subscribers += OnSoundsStopped;
    }

    protected override void Remove(SoundNode val)
    {
        val.eventSource.GetStopDispatcher().subscribers -= OnSoundsStopped;
    }

    public void Tick(float deltaSec)
    {
        int soundIndex;
        SoundConfig config;
        GameObject audioObject;
        SoundState state;
        SoundNode node;
        ForceNode forceNode;
        int nodeIndex, forceIndex;
        bool[] activeLevels;
        bool anyActive;
        int level;
        var soundNodes = GetNodesDB().QueryNodes<SoundNode>();
        var forceNodes = GetNodesDB().QueryNodes<ForceNode>();

        for (nodeIndex = 0; nodeIndex < soundNodes.Count; nodeIndex++)
        {
            node = soundNodes[nodeIndex];
            // Each node's timer counts down by Time.deltaTime. Once it drops below zero, it is
            // reset to 0.25 and the node is processed, so the work runs roughly four times a
            // second per node.
            if (node.tickTimer.GetFloat() < 0f)
            {
                node.tickTimer.SetFloat(0.25f);
                // Level n marks slot n-1, so force levels must lie between 1 and 6 to stay in
                // range.
                activeLevels = new bool[6];
                for (forceIndex = 0; forceIndex < forceNodes.Count; forceIndex++)
                {
                    forceNode = forceNodes[forceIndex];
                    // A force counts when it is not disabled, is either active or has its force
                    // applied, and is owned by this sound node's ID.
                    if (!forceNode.status.IsDisabled() && (forceNode.activeState.IsActive() || forceNode.appliedState.forceApplied) && forceNode.owner.GetOwnerId() == node.ID)
                    {
                        level = forceNode.forceLevel.level;
                        activeLevels[level - 1] = true;
                    }
                }
                anyActive = false;
                config = node.soundConfig;
                state = node.soundState;
                audioObject = node.audioHolder.audioGO;
                // Walks levels from the highest down, and anyActive only turns true after a
                // level's switch check has run. For example, with levels 2 and 4 active and six
                // loop events, slots 5, 4 and 3 get parameter 0 and slots 2, 1 and 0 get parameter
                // 1.
                for (soundIndex = node.soundConfig.GetLoopEvents().Length - 1; soundIndex >= 0; soundIndex--)
                {
                    if (!anyActive)
                    {
                        if (state.GetSwitchedOn()[soundIndex])
                        {
                            Fabric.EventManager.Instance.SetParameter(config.GetLoopEvents()[soundIndex], StringLookup.Get(-1237763089), 0f, audioObject);
                            Fabric.EventManager.Instance.SetParameter(config.GetFadedLoopEvents()[soundIndex], StringLookup.Get(-1237763089), 0f, audioObject);
                            Fabric.EventManager.Instance.SetParameter(config.GetTailEvents()[soundIndex], StringLookup.Get(-1237763089), 0f, audioObject);
                            state.GetSwitchedOn()[soundIndex] = false;
                        }
                    }
                    else if (!state.GetSwitchedOn()[soundIndex])
                    {
                        Fabric.EventManager.Instance.SetParameter(config.GetLoopEvents()[soundIndex], StringLookup.Get(-1237763089), 1f, audioObject);
                        Fabric.EventManager.Instance.SetParameter(config.GetFadedLoopEvents()[soundIndex], StringLookup.Get(-1237763089), 1f, audioObject);
                        Fabric.EventManager.Instance.SetParameter(config.GetTailEvents()[soundIndex], StringLookup.Get(-1237763089), 1f, audioObject);
                        state.GetSwitchedOn()[soundIndex] = true;
                    }
                    // The playing state changes only on a transition: a newly active level starts
                    // its loops and stops its tail, and a newly inactive level stops its loops and
                    // plays its tail.
                    if (activeLevels[soundIndex])
                    {
                        if (!state.GetPlaying()[soundIndex])
                        {
                            // Stamps the transition time so UpdateFadeVolumes can ramp the faded
                            // loop in from this moment.
                            state.GetChangeTimes()[soundIndex] = Time.time;
                            state.GetPlaying()[soundIndex] = true;
                            Fabric.EventManager.Instance.PostEvent(config.GetLoopEvents()[soundIndex], Fabric.EventAction.PlaySound, null, audioObject);
                            Fabric.EventManager.Instance.PostEvent(config.GetFadedLoopEvents()[soundIndex], Fabric.EventAction.PlaySound, null, audioObject);
                            Fabric.EventManager.Instance.PostEvent(config.GetTailEvents()[soundIndex], Fabric.EventAction.StopSound, null, audioObject);
                        }
                        anyActive = true;
                    }
                    else if (state.GetPlaying()[soundIndex])
                    {
                        state.GetChangeTimes()[soundIndex] = Time.time;
                        state.GetPlaying()[soundIndex] = false;
                        Fabric.EventManager.Instance.PostEvent(config.GetLoopEvents()[soundIndex], Fabric.EventAction.StopSound, null, audioObject);
                        Fabric.EventManager.Instance.PostEvent(config.GetFadedLoopEvents()[soundIndex], Fabric.EventAction.StopSound, null, audioObject);
                        Fabric.EventManager.Instance.PostEvent(config.GetTailEvents()[soundIndex], Fabric.EventAction.PlaySound, null, audioObject);
                    }
                }
                // Fade volumes are refreshed only on these quarter-second passes, not every frame.
                UpdateFadeVolumes(node);
            }
            else
            {
                var tickTimer = node.tickTimer;
                // Uses Time.deltaTime, not the deltaSec argument of Tick.
                tickTimer.SetFloat(tickTimer.GetFloat() - Time.deltaTime);
            }
        }
    }

    public void UpdateFadeVolumes(SoundNode node)
    {
        {
            float volume;
            int index = 0;
            for (; index < node.soundConfig.GetLoopEvents().Length; index++)
            {
                var state = node.soundState;
                var timing = node.soundTiming;
                volume = 0f;
                if (state.GetPlaying()[index])
                {
                    // Fade in is elapsed divided by fade-in time; with a 2 s fade-in and 0.5 s
                    // elapsed the volume is 0.25. Fade out is remaining divided by fade-out time;
                    // with a 1 s fade-out and 0.25 s elapsed it is 0.75.
                    volume = Mathf.Clamp01((Time.time - state.GetChangeTimes()[index]) / timing.GetFadeInTime());
                }
                else
                {
                    volume = Mathf.Clamp01((timing.GetFadeOutTime() - (Time.time - state.GetChangeTimes()[index])) / timing.GetFadeOutTime());
                }
                volume = Mathf.Clamp01(volume);
                // The parameter is sent only when the value changed, so a level that has fully
                // faded in or out sends nothing more.
                if (volume != state.GetFadeVolumes()[index])
                {
                    Fabric.EventManager.Instance.SetParameter(node.soundConfig.GetFadedLoopEvents()[index], StringLookup.Get(-1237802582), volume, node.audioHolder.audioGO);
                    state.GetFadeVolumes()[index] = volume;
                }
            }
        }
    }

    private void OnSoundsStopped(IDispatcherHolder _, int senderID)
    {
        int index;
        SoundConfig config;
        GameObject audioGO;
        SoundNode node;
        // Senders that are not in the node database are ignored, and so is any call made while the
        // Fabric event manager has no instance.
        if (!GetNodesDB().QueryNode<SoundNode>(senderID, out node))
        {
            return;
        }
        if (Fabric.EventManager.Instance == null)
        {
            return;
        }
        // Always covers six levels. Loops are stopped only where marked playing, but all six tails
        // are stopped; change times and switched-on flags are left untouched.
        for (index = 0; index < 6; index++)
        {
            config = node.soundConfig;
            var state = node.soundState;
            audioGO = node.audioHolder.audioGO;
            if (state.GetPlaying()[index])
            {
                state.GetPlaying()[index] = false;
                Fabric.EventManager.Instance.PostEvent(config.GetLoopEvents()[index], Fabric.EventAction.StopSound, null, audioGO);
                Fabric.EventManager.Instance.PostEvent(config.GetFadedLoopEvents()[index], Fabric.EventAction.StopSound, null, audioGO);
            }
            Fabric.EventManager.Instance.PostEvent(config.GetTailEvents()[index], Fabric.EventAction.StopSound, null, audioGO);
        }
    }
}
