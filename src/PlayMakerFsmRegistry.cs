/*
 * Keeps a list of registered PlayMaker FSMs and broadcasts to all of them. Register and Unregister
 * maintain the list. SendEvent sends every FSM a composite event name made from the command id and
 * the event name. SetBoolVariable assigns the same named bool in each FSM. Framework destruction
 * clears the list.
 */
using PlayMaker;
using Svelto.Context;
using Svelto.DataStructures;
using UnityEngine;

sealed class PlayMakerFsmRegistry : IWaitForFrameworkDestruction, CommandDispatcher
{
    FasterList<FsmEntry> _fsms = new FasterList<FsmEntry>();

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        // After this, Unregister becomes a no-op. That lets FSMs torn down later unregister
        // without touching the list.
        _fsms = null;
    }

    public void Register(PlayMakerFSM fsm, PlayMakerFSMConfig config)
    {
        var entry = new FsmEntry();
        entry.Fsm = fsm;
        entry.Config = config;
        // The same FSM can be added twice; each registration is a separate entry.
        _fsms.Add(entry);
    }

    public void Unregister(PlayMakerFSM fsm)
    {
        if (_fsms != null)
        {
            for (int i = 0; i < _fsms.Count; i++)
            {
                if (_fsms[i].Fsm == fsm)
                {
                    // Unordered removal fills the gap from the end of the list, so list order is
                    // not preserved. The early return removes only the first match, so a duplicate
                    // entry needs another call.
                    _fsms.UnorderredRemoveAt(i);
                    return;
                }
            }
        }
    }

    public void SendEvent(CommandIds config, string eventName)
    {
        // Every FSM receives the same string: the command id's enum name, a separator and the
        // event name.
        var actionDescription = FastConcatUtility.FastConcat(config.ToString(), StringLookup.Get(-1237732058), eventName);

        for (int i = 0; i < _fsms.Count; i++)
        {
            _fsms[i].Fsm.SendEvent(actionDescription);
        }
    }
    
    public void SetBoolVariable(string boolName, bool value)
    {
        for (int i = 0; i < _fsms.Count; i++)
        {
            // The bool is looked up by name in each FSM's own variables.
            _fsms[i].Fsm.FsmVariables.GetFsmBool(boolName).Value = value;
        }
    }

    struct FsmEntry
    {
        public PlayMakerFSM Fsm;
        public PlayMakerFSMConfig Config;
    }
}
