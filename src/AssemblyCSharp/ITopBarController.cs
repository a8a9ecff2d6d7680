/*
 * Contract that sets a top bar, a build-mode top bar and a style, and refreshes the top bar. It
 * also adds and removes show and hide listeners that take no arguments.
 */
using Mothership;
using System;

internal interface ITopBarController
{
    void AddShowListener(Action listener);

    void RemoveShowListener(Action listener);

    void AddHideListener(Action listener);

    void RemoveHideListener(Action listener);

    void SetTopBar(TopBar topBar);

    void SetBuildModeTopBar(TopBarBuildMode buildMode);

    void SetStyle(TopBarStyle style);

    void RefreshTopBar();
}
