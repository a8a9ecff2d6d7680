// Stand-in for PlayMaker's PlayMakerFSM and its variables (HutongGames.PlayMaker FsmVariables, FsmBool, FsmGameObject): a state machine whose events move it along the transitions the host sets up, as its FSM asset would.
using System.Collections.Generic;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	public string ActiveStateName;
	// Host side (the FSM asset): (state, event) -> next state.
	public readonly Dictionary<(string state, string fsmEvent), string> Transitions = new Dictionary<(string, string), string>();
	public readonly HutongGames.PlayMaker.FsmVariables FsmVariables = new HutongGames.PlayMaker.FsmVariables();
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
