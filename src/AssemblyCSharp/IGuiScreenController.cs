/*
 * Contract for switching GUI screens. It shows and hides screens and reports visibility,
 * transitions, the current screen name and whether a screen is active. It also adds and removes
 * listeners for screen changes.
 */
using System;
using Svelto.ES.Legacy;
internal interface IGuiScreenController : ShortCutManager
{
    /// <summary>
    /// Listeners receive a GuiScreens value on each call.
    /// </summary>
    void AddScreenChangedListener(Action<GuiScreens> listener);
    
    void RemoveScreenChangedListener(Action<GuiScreens> listener);
    
	string GetCurrentScreenName();
    
    void ShowScreen(GuiScreens screen);
    
    bool IsVisible();
    
    bool IsTransitioning();

    bool IsScreenActive(GuiScreens screen);

    void HideCurrentScreen(bool goBack);

    void SetBlocked(bool blocked);
}
