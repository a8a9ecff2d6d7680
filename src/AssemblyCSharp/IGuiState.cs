/*
 * Component contract describing one GUI screen: which screen it is, its top bar style and
 * visibility, its shortcut and cursor modes, and its panel, menu and active flags. It also has
 * show and hide hooks and an input-block setter.
 */
using Svelto.ES.Legacy;
using UnityEngine;

internal interface IGuiState : IComponent
{
    GuiScreens GetScreen();
	
	TopBarStyle GetTopBarStyle();
	
	ShortCutMode GetShortCutMode();
	
	bool IsTopBarVisible();
	
	bool IsPanelOpen();
	
	bool IsMenuOpen();
	
	CursorMode GetCursorMode();
	
	/// <summary>
	/// Show returns a ScreenResult, while the matching hide hook returns only a boolean.
	/// </summary>
	ScreenResult OnShow();
	
	bool OnHide();
	
	void SetInputBlocked(bool blocked);
	
	bool IsActive();
}
