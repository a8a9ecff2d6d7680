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
	
	CursorMode GetPanelState();
	
	ScreenResult GetCameraMode();
	
	bool IsInputBlocked();
	
	void SetInputBlocked(bool blocked);
	
	bool IsInteractive();
}
