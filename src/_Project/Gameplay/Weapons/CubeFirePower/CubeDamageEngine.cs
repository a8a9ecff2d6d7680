using Svelto.ECS;
using Svelto.Ticker;
using UnityEngine;

internal sealed class FriendNodeAudioEngine : SingleNodeEngine<SoundNode>, IEngine, IQueryableNodeEngine, ITickable
{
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
            if (node.tickTimer.GetFloat() < 0f)
            {
                node.tickTimer.SetFloat(0.25f);
                activeLevels = new bool[6];
                for (forceIndex = 0; forceIndex < forceNodes.Count; forceIndex++)
                {
                    forceNode = forceNodes[forceIndex];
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
                for (soundIndex = node.soundConfig.__n2c18af933157a269b1337bb1().Length - 1; soundIndex >= 0; soundIndex--)
                {
                    if (!anyActive)
                    {
                        if (state.__n1a7ea8e5a3b1e3f611dbac19()[soundIndex])
                        {
                            Fabric.EventManager.Instance.SetParameter(config.__n2c18af933157a269b1337bb1()[soundIndex], StringLookup.Get(-1237763089), 0f, audioObject);
                            Fabric.EventManager.Instance.SetParameter(config.__n6f60c0d6b8bd888dc7b753d3()[soundIndex], StringLookup.Get(-1237763089), 0f, audioObject);
                            Fabric.EventManager.Instance.SetParameter(config.__ndeafcf1f6161afff02bd3c62()[soundIndex], StringLookup.Get(-1237763089), 0f, audioObject);
                            state.__n1a7ea8e5a3b1e3f611dbac19()[soundIndex] = false;
                        }
                    }
                    else if (!state.__n1a7ea8e5a3b1e3f611dbac19()[soundIndex])
                    {
                        Fabric.EventManager.Instance.SetParameter(config.__n2c18af933157a269b1337bb1()[soundIndex], StringLookup.Get(-1237763089), 1f, audioObject);
                        Fabric.EventManager.Instance.SetParameter(config.__n6f60c0d6b8bd888dc7b753d3()[soundIndex], StringLookup.Get(-1237763089), 1f, audioObject);
                        Fabric.EventManager.Instance.SetParameter(config.__ndeafcf1f6161afff02bd3c62()[soundIndex], StringLookup.Get(-1237763089), 1f, audioObject);
                        state.__n1a7ea8e5a3b1e3f611dbac19()[soundIndex] = true;
                    }
                    if (activeLevels[soundIndex])
                    {
                        if (!state.__n1050083fe8dd919f3f3537ac()[soundIndex])
                        {
                            state.__nd61b8e988eb6d8eed96cb1d8()[soundIndex] = Time.time;
                            state.__n1050083fe8dd919f3f3537ac()[soundIndex] = true;
                            Fabric.EventManager.Instance.PostEvent(config.__n2c18af933157a269b1337bb1()[soundIndex], Fabric.EventAction.PlaySound, null, audioObject);
                            Fabric.EventManager.Instance.PostEvent(config.__n6f60c0d6b8bd888dc7b753d3()[soundIndex], Fabric.EventAction.PlaySound, null, audioObject);
                            Fabric.EventManager.Instance.PostEvent(config.__ndeafcf1f6161afff02bd3c62()[soundIndex], Fabric.EventAction.StopSound, null, audioObject);
                        }
                        anyActive = true;
                    }
                    else if (state.__n1050083fe8dd919f3f3537ac()[soundIndex])
                    {
                        state.__nd61b8e988eb6d8eed96cb1d8()[soundIndex] = Time.time;
                        state.__n1050083fe8dd919f3f3537ac()[soundIndex] = false;
                        Fabric.EventManager.Instance.PostEvent(config.__n2c18af933157a269b1337bb1()[soundIndex], Fabric.EventAction.StopSound, null, audioObject);
                        Fabric.EventManager.Instance.PostEvent(config.__n6f60c0d6b8bd888dc7b753d3()[soundIndex], Fabric.EventAction.StopSound, null, audioObject);
                        Fabric.EventManager.Instance.PostEvent(config.__ndeafcf1f6161afff02bd3c62()[soundIndex], Fabric.EventAction.PlaySound, null, audioObject);
                    }
                }
                UpdateFadeVolumes(node);
            }
            else
            {
                var tempTickHistory = node.tickTimer;
                tempTickHistory.SetFloat(tempTickHistory.GetFloat() - Time.deltaTime);
            }
        }
    }

    public void UpdateFadeVolumes(SoundNode cubeFireSFXNode)
    {
        {
            float num;
            int index = 0;
            for (; index < cubeFireSFXNode.soundConfig.__n2c18af933157a269b1337bb1().Length; index++)
            {
                var state = cubeFireSFXNode.soundState;
                var timing = cubeFireSFXNode.soundTiming;
                num = 0f;
                if (state.__n1050083fe8dd919f3f3537ac()[index])
                {
                    num = Mathf.Clamp01((Time.time - state.__nd61b8e988eb6d8eed96cb1d8()[index]) / timing.__na1dd1f54cfcf5823a32012b9());
                }
                else
                {
                    num = Mathf.Clamp01((timing.__nc1adcf238ad3d95b0597f09f() - (Time.time - state.__nd61b8e988eb6d8eed96cb1d8()[index])) / timing.__nc1adcf238ad3d95b0597f09f());
                }
                num = Mathf.Clamp01(num);
                if (num != state.__n2928b48316b91ed5747e00fa()[index])
                {
                    Fabric.EventManager.Instance.SetParameter(cubeFireSFXNode.soundConfig.__n6f60c0d6b8bd888dc7b753d3()[index], StringLookup.Get(-1237802582), num, cubeFireSFXNode.audioHolder.audioGO);
                    state.__n2928b48316b91ed5747e00fa()[index] = num;
                }
            }
        }
    }

    private void OnSoundsStopped(IDispatcherHolder _, int senderID)
    {
        int index;
        SoundConfig cubeFireActions_eventPaths;
        GameObject audioGO;
        SoundNode node;
        if (!GetNodesDB().QueryNode<SoundNode>(senderID, out node))
        {
            return;
        }
        if (Fabric.EventManager.Instance == null)
        {
            return;
        }
        for (index = 0; index < 6; index++)
        {
            cubeFireActions_eventPaths = node.soundConfig;
            var cubeFireSounds_runtimeData = node.soundState;
            audioGO = node.audioHolder.audioGO;
            if (cubeFireSounds_runtimeData.__n1050083fe8dd919f3f3537ac()[index])
            {
                cubeFireSounds_runtimeData.__n1050083fe8dd919f3f3537ac()[index] = false;
                Fabric.EventManager.Instance.PostEvent(cubeFireActions_eventPaths.__n2c18af933157a269b1337bb1()[index], Fabric.EventAction.StopSound, null, audioGO);
                Fabric.EventManager.Instance.PostEvent(cubeFireActions_eventPaths.__n6f60c0d6b8bd888dc7b753d3()[index], Fabric.EventAction.StopSound, null, audioGO);
            }
            Fabric.EventManager.Instance.PostEvent(cubeFireActions_eventPaths.__ndeafcf1f6161afff02bd3c62()[index], Fabric.EventAction.StopSound, null, audioGO);
        }
    }
}
