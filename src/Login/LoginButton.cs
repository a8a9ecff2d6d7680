/*
 * Turns a click on this object into a LOGIN_REQUEST signal that bubbles up the transform hierarchy
 * until it reaches the Login listener above it.
 */
using Com.EltaRel.Utils;
using Svelto.SignalChain;
using UnityEngine;

namespace Login
{
	public class LoginButton : MonoBehaviour
	{
		private void Start()
		{
			this._signal = new BubbleSignal<Login>(base.transform);
		}

		private void OnClick()
		{
			this._signal.TargetedDispatch<string>(LoginSignals.LOGIN_REQUEST);
		}

		private BubbleSignal<Login> _signal;
	}
}
