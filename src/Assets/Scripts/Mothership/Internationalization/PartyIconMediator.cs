/*
 * Drives one party slot icon. Receive keeps only the PlayerSlotMessages whose index matches the
 * view's PositionIndex, then either blanks the slot or fills it with the member's avatar, name,
 * status icons and leader badge. Preset avatars come from a map fetched once after injection;
 * custom avatars are requested from the avatar loader, which calls back into the same texture
 * setter. SetView must be called before any message or click arrives, since every path
 * dereferences the view. A click is turned into a mouse button from the UI camera's touch id and
 * dispatched with the slot's details.
 */
using Mothership;
using Svelto.IoC;
using UnityEngine;

internal sealed class PartyIconMediator : IDependenciesInjectedListener, IPartyIconPresenter
{
    PartyIconView view;
    PresetAvatarMap _presetAvatarMap;

    [Inject]
    internal IAvatarService AvatarService { private get; set; }

    [Inject]
    internal IAvatarLoader AvatarLoaderService { private get; set; }

    public void OnDependenciesInjected()
    {
        _presetAvatarMap = AvatarService.GetMaps();
    }

    public void Receive(object message)
    {
        // Exact type comparison, so subclasses of PlayerSlotMessage are ignored.
        if (message.GetType() == typeof(PlayerSlotMessage))
        {
            PlayerSlotMessage Message = (PlayerSlotMessage) message;
            // Only an empty client name blanks the slot. A null name is not equal to string.Empty,
            // so it goes down the fill path.
            if (Message.index == view.PositionIndex)
            {
                // The client index says something about this view
                if (Message.clientName == string.Empty)
                {
                    // Resetting back to blank view
                    ClearView();
                }
                else
                {
                    SetViewForClient(Message);
                }
            }
        }
    }

    void ClearView()
    {
        view.PlayerAvatar.gameObject.SetActive(false);
        view.PlusButton.gameObject.SetActive(true);
        view.PlayerName = string.Empty;
        // Ready with no leader falls into the default branch of SetStates, which hides both status
        // icons and the leader badge.
        SetStates(PartyStatus.PlatoonMemberState.Ready, false);
    }

    void SetViewForClient(PlayerSlotMessage message)
    {
        // Was a custom avatar provided by this party member?
        if (message.avatarData.IsCustomAvatar)
        {
            // SetAvatarTexture is passed as both callbacks, so whatever texture the loader hands
            // back on success or failure lands on the avatar.
            AvatarLoaderService.RequestAvatarImage(message.clientName, SetAvatarTexture, SetAvatarTexture, false);
        }
        else
        {
            Texture2D avatarTexture = _presetAvatarMap.GetTexture(message.avatarData.presetAvatarIndex);
            SetAvatarTexture(avatarTexture);
        }

        // Finally, call this to make the view live to the user along with everything else we've set-up here
        UnFreezeViewForClient(message);
    }

    /// <summary>
    /// Swaps the plus button for the avatar and applies the name and status; it runs after the
    /// texture request has been issued.
    /// </summary>
    void UnFreezeViewForClient(PlayerSlotMessage message)
    {
        view.PlayerAvatar.gameObject.SetActive(true);
        view.PlusButton.gameObject.SetActive(false);
        view.PlayerName = message.clientName;
        SetStates(message.partyStatus, message.isPartyLeader);
    }

    void SetAvatarTexture(Texture2D texture)
    {
        view.PlayerAvatar.mainTexture = texture;
    }

    void SetStates(PartyStatus.PlatoonMemberState partyStatus, bool isLeader)
    {
        // InQueue shows the ready icon and Invited shows the pending icon; every other state,
        // Ready included, hides both.
        switch (partyStatus)
        {
            case PartyStatus.PlatoonMemberState.InQueue:
            {
                view.PendingIcon.gameObject.SetActive(false);
                view.ReadyIcon.gameObject.SetActive(true);
                break;
            }
            case PartyStatus.PlatoonMemberState.Invited:
            {
                view.PendingIcon.gameObject.SetActive(true);
                view.ReadyIcon.gameObject.SetActive(false);
                break;
            }
            default:
            {
                view.PendingIcon.gameObject.SetActive(false);
                view.ReadyIcon.gameObject.SetActive(false);
                break;
            }
        }

        if (isLeader)
        {
            view.LeaderIcon.gameObject.SetActive(true);
        }
        else
        {
            view.LeaderIcon.gameObject.SetActive(false);
        }
    }

    public void SetView(PartyIconView partyIconView)
    {
        view = partyIconView;
    }

    public void HandleIconClick()
    {
        MouseButton mouseButton;
        // -1 maps to LEFT, -2 to RIGHT, and any other id to MIDDLE.
        switch (UICamera.currentTouchID)
        {
            case -1:
                mouseButton = MouseButton.LEFT;
                break;
            case -2:
                mouseButton = MouseButton.RIGHT;
                break;
            default:
                mouseButton = MouseButton.MIDDLE;
                break;
        }

        // Carries the container, slot index, current name (empty for a blank slot) and button to
        // whatever handles the dispatch.
        view.Dispatch(new Mothership_PartyIconOver(view.ButtonContainer, view.PositionIndex, view.PlayerName, mouseButton));
    }
}
