/*
 * Drives the invite-to-party popup. Bind stores the view and builds the signal chain, the bubble
 * signal and the focus message. OnMessage then reacts to GUI component messages and party messages
 * by showing the view, hiding it or reporting an error. Typing updates the stored player name. A
 * button click or text submit dispatches that name through a BubbleSignal aimed at PartyGUIView.
 * While the view is shown, keyboard shortcuts are switched off, and the earlier mode is restored
 * on hide. Bind must run before any message or CheckOutsideClick call, since every path uses the
 * view and signals.
 */
using Robocraft.GUI;
using Mothership.GUI.Party;
using Svelto.SignalChain;
using UnityEngine;
using Svelto.IoC;

sealed class InvitePartyController
{
    [Inject] internal FriendRequestFactory RequestFactory { private get; set; }
    [Inject] internal ShortCutManager ShortCuts { private get; set; }
    [Inject] internal BusyService Modals { private get; set; }

    private string _playerName;
    private ShortCutMode _previousShortCutMode;
    private InvitePlayerToPartyGuiView _view;
    private BubbleSignal<PartyGUIView> _bubbleSignal;
    private SignalChain _signalChain;
    private GenericComponentMessage _focusMessage;
    /// <summary>
    /// Set when an invite is sent and cleared by a PartyErrorMessage. It blocks only repeat text
    /// submits; button clicks send regardless.
    /// </summary>
    private bool _waitingForReply;
    /// <summary>
    /// One holder is reused for every dispatch, with its value overwritten each time.
    /// </summary>
    private TextValueHolder _playerNameHolder = new TextValueHolder();

    public InvitePartyController()
    {
    }

    public void Bind(InvitePlayerToPartyGuiView view)
    {
        _view = view;
		_signalChain = new SignalChain (view.transform);
		_bubbleSignal = new BubbleSignal<PartyGUIView> (_view.transform);
        // This single message object is reused, and its Message is switched between SetFocus and
        // SetUnfocus before each broadcast.
        _focusMessage = new GenericComponentMessage(MessageType.SetFocus, string.Empty, string.Empty);
    }

    public void OnMessage(object message)
    {
        if (message is GenericComponentMessage)
        {
            GenericComponentMessage componentMessage = message as GenericComponentMessage;
            switch (componentMessage.Message)
            {
                case MessageType.ButtonClicked:
                    {
                        if(componentMessage.Originator == StringLookup.Get(-1237770767))
                        {
                            SendInvite();
                        }
                    } break;
                case MessageType.TextEntryChanged:
                    {
                        if(componentMessage.Originator == StringLookup.Get(-1237765906))
                        {
                            _playerName = componentMessage.Data.UnpackData<string>();
                        }
                    } break;
                case MessageType.TextEntrySubmitted:
                    {
                        if(componentMessage.Originator == StringLookup.Get(-1237765906) && !_waitingForReply)
                        {
                            SendInvite();
                        }
                    } break;
            }
        }
        else if (message is ShowPartyInviteMessage)
        {
            ShowView(message as ShowPartyInviteMessage);
        }
        else if (message is PartyErrorMessage)
        {
            PartyErrorMessage errorMessage = message as PartyErrorMessage;
            _waitingForReply = false;
            // If the invite was not sent, the error is shown and the view stays open for another
            // try. Otherwise the view closes.
            if (errorMessage.WasSent() == false)
            {
                ShowError(errorMessage.GetError());
            }
            else
            {
                HideView();
            }
        }
        else if (message is PartyCloseMessage || message is PartyLeaveMessage)
        {
            HideView();
        }
    }

    void HideView()
    {
        // The guard makes a second hide do nothing, so the saved shortcut mode is restored only
        // once per show.
        if (_view.gameObject.activeSelf)
        {
            _focusMessage.Message = MessageType.SetUnfocus;
            _signalChain.DeepBroadcast(_focusMessage);
            _view.Hide();
            ShortCuts.SetShortCutMode(_previousShortCutMode);
        }
    }

    void ShowView(ShowPartyInviteMessage message)
    {
        // The current mode is saved before it is overridden. Two shows with no hide between them
        // would save NoKeyboardInputAllowed as the mode to restore.
        _previousShortCutMode = ShortCuts.GetShortCutMode();
        ShortCuts.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
        _view.ShowNoErrorMsg();
        _view.Show(message.slot);
        _focusMessage.Message = MessageType.SetFocus;
        _signalChain.DeepBroadcast(_focusMessage);
    }

    public void CheckOutsideClick()
    {
        // The view closes on the mapped input action, or on a left click whose hovered object is
        // null or lies outside the view's parent transform.
        bool shouldClose = InputService.GetInstance().IsActionDown(StringLookup.Get(-1237715600));
        if (!shouldClose && Input.GetMouseButtonDown(0))
        {
            GameObject hovered = UICamera.hoveredObject;
            if(hovered == null || !TransformUtility.Contains(_view.transform.parent, hovered.transform))
            {
                shouldClose = true;
            }
        }
        if(shouldClose)
        {
            HideView();
        }
    }

	void SendInvite()
	{
		// The flag is set before dispatch, so a submit arriving during the dispatch is already
		// ignored.
		_waitingForReply = true;
		_playerNameHolder.SetValue(_playerName);
		_bubbleSignal.TargetedDispatch(_playerNameHolder);
	}

    void ShowError(string error)
    {
        _view.DisplayErrorMsg(error);
    }
}
