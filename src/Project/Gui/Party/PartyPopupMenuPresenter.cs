/*
 * Drives the context menu for one party member. OnMessage receives a PartyMenuEntry and records
 * the player's name. ShowPartyPopup then places the menu beside the member's widget, adds one item
 * per flag set in the entry, and turns keyboard shortcuts off. When an item is clicked,
 * OnComponentMessage matches its originator string, hides the menu and dispatches a
 * PartyPopupMenuEntry through a bubble signal aimed at PartyGUIView. OnHide restores the shortcut
 * mode only while the view is active, which pairs it with DisableShortcuts.
 */
using Robocraft.GUI;
using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

sealed class PartyPopupMenuPresenter : FriendsPopupBase
{
    /// <summary>
    /// Label of the last PartyMenuEntry received. Only the remove and cancel-invitation actions
    /// send it on.
    /// </summary>
    string selectedPlayerName;
    BubbleSignal<PartyGUIView> fireBubbleEvent;
    PartyPopupMenuEntry leavePartyMenuData;
    PartyPopupMenuEntry changeAvatarMenuData;

    [Inject]
    internal ShortCutManager ShortcutService { private get; set; }

    internal override void OnViewAttached(GenericPopupMenuView genericPopupView)
    {
        // The signal is built on the popup view's transform, so every dispatch starts from this
        // menu's place in the hierarchy.
        fireBubbleEvent = new BubbleSignal<PartyGUIView>(genericPopupView.transform);
        
        base.OnViewAttached(genericPopupView);
        // Hides the menu as soon as it is attached, so the popup starts closed until a
        // PartyMenuEntry arrives.
        OnHide();
        // The leave and change-avatar actions need no player name. Their entries are built once
        // with an empty label and reused on every click.
        leavePartyMenuData = new PartyPopupMenuEntry(string.Empty, PartyPopupMenuItems.LeaveParty);
        changeAvatarMenuData = new PartyPopupMenuEntry(string.Empty, PartyPopupMenuItems.ChangeAvatar);
    }

    void ShowPartyPopup(UIWidget renderUIwidget, PartyPopupMenuItems menuItems)
    {
        // Uses the x of worldCorners index 2, replaces y with the widget's vertical centre and
        // sets z to zero. This is the point SetPosition anchors the menu to.
        Vector3 corners = renderUIwidget.worldCorners[2];
        corners.y = renderUIwidget.worldCenter.y;
        corners.z = 0;

        SetPosition(corners);
        ClearItems();

        // Items are added in a fixed order: cancel, remove, avatar, leave. The order does not
        // depend on which bits are set.
        if(IsMenuItemSelected(PartyPopupMenuItems.CancelPendingInvitation, menuItems))
        {
            AddItem(
                StringTableBase<StringTable>.Instance.GetString("Cancel_Invitation"),
                "PartyInviteCancel");
        }

        if(IsMenuItemSelected(PartyPopupMenuItems.RemoveFromParty, menuItems))
        {
            AddItem(
                StringTableBase<StringTable>.Instance.GetString("Remove_from_Party"),
                "PartyRemove");
        }

        if(IsMenuItemSelected(PartyPopupMenuItems.ChangeAvatar, menuItems))
        {
            AddItem(
                StringTableBase<StringTable>.Instance.GetString("Change_Avatar"),
                "PartyChangeAvatar");
        }

        if(IsMenuItemSelected(PartyPopupMenuItems.LeaveParty, menuItems))
        {
            AddItem(
                StringTableBase<StringTable>.Instance.GetString("Leave_Party"),
                "PartyLeave");
        }

        // Shortcuts are turned off only after the items are built. OnHide turns them back on.
        DisableShortcuts();
    }

    bool IsMenuItemSelected(PartyPopupMenuItems menuItemCheck, PartyPopupMenuItems menuItems)
    {
        // A flag test. For example, with menuItems = RemoveFromParty | LeaveParty, the check for
        // RemoveFromParty masks to RemoveFromParty and returns true, while ChangeAvatar masks to
        // zero and returns false. A zero-valued flag would always match.
        return (menuItems & menuItemCheck) == menuItemCheck;
    }

    internal override void OnComponentMessage(GenericComponentMessage componentMessage)
    {
        switch(componentMessage.Originator)
        {
            // Each case string must match the identifier passed to AddItem in ShowPartyPopup, or
            // the click is ignored.
            case "PartyRemove": //remove
                OnHide();
                // A new entry is built on each click, carrying the player name recorded by the
                // last OnMessage.
                fireBubbleEvent.TargetedDispatch(new PartyPopupMenuEntry(selectedPlayerName, PartyPopupMenuItems.RemoveFromParty));
                break;
            case "PartyInviteCancel": //cancel invite
                OnHide();
                fireBubbleEvent.TargetedDispatch(new PartyPopupMenuEntry(selectedPlayerName, PartyPopupMenuItems.CancelPendingInvitation));
                break;
            case "PartyLeave": //leave
                OnHide();
                fireBubbleEvent.TargetedDispatch(leavePartyMenuData);
                break;
            case "PartyChangeAvatar": //show avatar
                OnHide();
                fireBubbleEvent.TargetedDispatch(changeAvatarMenuData);
                break;
        }
    }

    internal override void OnMessage(object data)
    {
        base.OnMessage(data);
        
        // Comparing GetType exactly matches only PartyMenuEntry itself, not types derived from it.
        // The base handler always runs first.
        if(data.GetType() == typeof(PartyMenuEntry))
        {
            PartyMenuEntry popupMenuData = (PartyMenuEntry)data;
            selectedPlayerName = popupMenuData.Label;
            ShowPartyPopup(popupMenuData.Frame, popupMenuData.MenuItems);
        }
    }
    
    protected override void DisableShortcuts()
    {
        // The manager's mode is switched to no keyboard input before the base class disables its
        // own shortcuts.
        ShortcutService.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
        base.DisableShortcuts();
    }
    
    public override void OnHide()
    {
        // The check on the active view stops a restore when the menu is already hidden, such as
        // the OnHide call made on attach, so a mode that was never changed is left alone.
        if(menuView.gameObject.activeSelf)
        {
            ShortcutService.RestoreShortCutMode();
        }

        base.OnHide();
    }

    internal override void CheckCloseInput()
    {
        // Closes the menu when the looked-up input action is pressed.
        if(InputService.GetInstance().IsActionDown(StringLookup.Get(-1237715600)))
        {
            OnHide();
        }
    }
}
