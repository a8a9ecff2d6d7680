using System;
using System.Collections.Generic;
using Svelto.Ticker;
using UnityEngine;

// The game's screen controller: shows one GUI state at a time over the screens it was opened from. Showing a state puts
// its shortcut mode in force and calls its show hook (OnShow), and the hide hook (OnHide) of the one it
// covers; hiding calls its hide hook, and a state whose hook answers false closes itself later by hiding again. While the
// mode in force is AnyKeyClear, a key press or a click hides the shown state.
internal sealed class GuiScreenController : IGuiScreenController, ITickable
{
	readonly Dictionary<GuiScreens, Func<IGuiState>> _states = new Dictionary<GuiScreens, Func<IGuiState>>();
	readonly Stack<IGuiState> _opened = new Stack<IGuiState>();
	/// <summary>
	/// _closing holds the state whose hide hook answered false; IsTransitioning stays true until a
	/// later hide closes it.
	/// </summary>
	IGuiState _current, _closing;
	ShortCutMode _mode, _previousMode;
	/// <summary>
	/// It starts with an empty delegate, so it can be called with no listeners, even after the last
	/// one is removed.
	/// </summary>
	Action<GuiScreens> _onScreenChanged = delegate { };

	public void AddScreen(IGuiState state)
	{
		_states[state.GetScreen()] = () => state;
	}

	// A state made when its screen is first shown, for one that needs its scene view first.
	public void AddScreen(GuiScreens screen, Func<IGuiState> state)
	{
		_states[screen] = state;
	}

	public void AddScreenChangedListener(Action<GuiScreens> listener)
	{
		_onScreenChanged += listener;
	}

	public void RemoveScreenChangedListener(Action<GuiScreens> listener)
	{
		_onScreenChanged -= listener;
	}

	public string GetCurrentScreenName()
	{
		return _current == null ? null : _current.GetScreen().ToString();
	}

	public void ShowScreen(GuiScreens screen)
	{
		// The shown state is hidden and stacked whatever its hide hook answers, so going back
		// shows it again.
		if (_current != null)
		{
			_current.OnHide();
			_opened.Push(_current);
		}
		// The factory runs on every show of the screen, not only the first. An unregistered screen
		// throws from the lookup.
		Enter(_states[screen]());
	}

	public bool IsVisible()
	{
		return _current != null;
	}

	public bool IsTransitioning()
	{
		return _closing != null;
	}

	public bool IsScreenActive(GuiScreens screen)
	{
		return _current != null && _current.GetScreen() == screen;
	}

	public void HideCurrentScreen(bool goBack)
	{
		if (_current == null)
			return;
		// The first hide asks the hook, and on false the state stays shown. A second hide of the
		// same state closes it without asking.
		if (_current != _closing && !_current.OnHide())
		{
			_closing = _current;
			return;
		}
		_closing = null;
		// Without goBack the whole stack is dropped, so no screen is left shown.
		if (!goBack)
			_opened.Clear();
		Enter(_opened.Count > 0 ? _opened.Pop() : null);
	}

	// Whether the GUI takes no input.
	internal bool blocked;

	public void SetBlocked(bool blocked)
	{
		this.blocked = blocked;
	}

	public void ShowStartScreen()
	{
		ShowScreen(GuiScreens.Garage);
	}

	public void SetShortCutMode(ShortCutMode mode)
	{
		// Only one mode is remembered: with A in force, setting B then C and restoring gives B.
		// Entering a state sets its mode, and that counts as a set.
		_previousMode = _mode;
		_mode = mode;
	}

	public void RestoreShortCutMode()
	{
		_mode = _previousMode;
	}

	public ShortCutMode GetShortCutMode()
	{
		return _mode;
	}

	public bool IsTutorialShortCutMode()
	{
		return _mode == ShortCutMode.Tutorial_CubeSelector;
	}

	public void Tick(float deltaSec)
	{
		// Input.anyKeyDown is also true for mouse buttons. The hide goes back to the screen below.
		if (_mode == ShortCutMode.AnyKeyClear && _current != null && Input.anyKeyDown)
			HideCurrentScreen(true);
	}

	void Enter(IGuiState state)
	{
		_current = state;
		// With nothing shown the mode stays as it was and listeners are not told.
		if (state == null)
			return;
		SetShortCutMode(state.GetShortCutMode());
		// A state answering Push did not open, so the one below is entered instead, repeating
		// while states refuse. Listeners hear only of the screen that opens.
		if (state.OnShow() == ScreenResult.Push)
			Enter(_opened.Count > 0 ? _opened.Pop() : null);
		else
			_onScreenChanged(state.GetScreen());
	}
}
