// Stand-in for PlayMaker's PlayMakerFSM and its variables (HutongGames.PlayMaker FsmVariables, FsmBool, FsmGameObject): a state machine whose events move it along the transitions the host sets up, as its FSM asset would, and whose custom actions call the game.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	public string ActiveStateName;
	// Host side (the FSM asset): (state, event) -> next state.
	public readonly Dictionary<(string state, string fsmEvent), string> Transitions = new Dictionary<(string, string), string>();
	public readonly HutongGames.PlayMaker.FsmVariables FsmVariables = new HutongGames.PlayMaker.FsmVariables();
	// Game side: the custom actions the game joins to this FSM, by the type the FSM asset names each with; an action gets
	// the inputs its state hands it and a callback for the results it hands back.
	public readonly Dictionary<Type, Action<object[], Action<object>>> CustomActions = new Dictionary<Type, Action<object[], Action<object>>>();
	// Host side (the FSM asset): a state runs one of its custom actions; the results arrive at done.
	public void RunAction(Type action, object[] inputs, Action<object> done)
	{
		CustomActions[action](inputs, done);
	}
	public void SendEvent(string eventName)
	{
		string next;
		if (Transitions.TryGetValue((ActiveStateName, eventName), out next)) ActiveStateName = next;
	}
}

namespace HutongGames.PlayMaker
{
	public class FsmVariables
	{
		readonly Dictionary<string, FsmBool> bools = new Dictionary<string, FsmBool>();
		public FsmBool GetFsmBool(string name)
		{
			FsmBool b;
			if (!bools.TryGetValue(name, out b)) bools[name] = b = new FsmBool();
			return b;
		}
	}

	public class FsmBool { public bool Value; }

	public class FsmGameObject { public GameObject Value; }
}
