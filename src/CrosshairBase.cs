using UnityEngine;

// Base of the HUD crosshairs: each frame it shows the crosshair's normal look, or its no-fire look while firing is blocked.
internal abstract class CrosshairBase
{
	readonly GameObject _default;
	readonly GameObject _noFire;
	readonly CrosshairState _state;

	internal CrosshairBase(GameObject defaultState, GameObject damageState, GameObject shieldHitState, GameObject noFireState, GameObject extraState, CrosshairState state, CrosshairWidget widget, float attenuatorBuffDuration)
	{
		_default = defaultState;
		_noFire = noFireState;
		_state = state;
	}

	internal virtual void Update()
	{
		// Exactly one of the two looks is active at a time, and both are re-set from the shared
		// noFire flag on every update.
		_default.SetActive(!_state.noFire);
		_noFire.SetActive(_state.noFire);
	}
}
