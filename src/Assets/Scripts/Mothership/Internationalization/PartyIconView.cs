using UnityEngine;

// The party member presenters that party slot views hand their messages and clicks to.
internal interface IPartyIconPresenter
{
	void Receive(object message);
	void SetView(PartyIconView view);
	void HandleIconClick();
}

// One slot of the party bar: the member's avatar, name and state icons, or a plus button when the slot is free. Messages for the
// party bar reach it through the signal chain; a click on it goes to its presenter, and what it dispatches bubbles up to the party GUI.
internal sealed class PartyIconView : MonoBehaviour, Svelto.SignalChain.IChainListener
{
	public int PositionIndex;
	public UITexture PlayerAvatar;
	public GameObject PlusButton;
	public GameObject PendingIcon;
	public GameObject ReadyIcon;
	public GameObject LeaderIcon;
	public GameObject ButtonContainer;
	public UILabel NameLabel;
	IPartyIconPresenter presenter;

	public string PlayerName
	{
		get { return NameLabel.text; }
		set { NameLabel.text = value; }
	}

	/// <summary>
	/// Call this before any message or click arrives: Listen and OnClick use the presenter with no
	/// null check. The presenter gets this view back through SetView.
	/// </summary>
	public void SetPresenter(IPartyIconPresenter partyIconPresenter)
	{
		presenter = partyIconPresenter;
		presenter.SetView(this);
	}

	/// <summary>
	/// Every message reaching this slot through the signal chain goes to the presenter unchanged,
	/// whatever its type.
	/// </summary>
	public void Listen<T>(T message)
	{
		presenter.Receive(message);
	}

	/// <summary>
	/// Nothing here calls this; the GUI's click message reaches it by name, so renaming it stops
	/// the slot from handling clicks.
	/// </summary>
	void OnClick()
	{
		presenter.HandleIconClick();
	}

	/// <summary>
	/// Bubbles up the transform hierarchy to the PartyGUIView above this slot, not to sibling
	/// slots.
	/// </summary>
	public void Dispatch<T>(T message)
	{
		new Svelto.SignalChain.BubbleSignal<PartyGUIView>(transform).TargetedDispatch(message);
	}
}

internal enum MouseButton
{
	LEFT,
	RIGHT,
	MIDDLE
}

// Tells the party GUI which slot (and member) the player clicked, and with which mouse button.
internal sealed class Mothership_PartyIconOver
{
	public readonly GameObject buttonContainer;
	public readonly int index;
	public readonly string playerName;
	public readonly MouseButton mouseButton;

	public Mothership_PartyIconOver(GameObject buttonContainer, int index, string playerName, MouseButton mouseButton)
	{
		this.buttonContainer = buttonContainer;
		this.index = index;
		this.playerName = playerName;
		this.mouseButton = mouseButton;
	}
}

// The party member shown in a party slot (an empty name clears the slot).
internal sealed class PlayerSlotMessage
{
	public readonly int index;
	public readonly string clientName;
	public readonly AvatarInfo avatarData;
	public readonly PartyStatus.PlatoonMemberState partyStatus;
	public readonly bool isPartyLeader;

	public PlayerSlotMessage(int index, string clientName, AvatarInfo avatarData, PartyStatus.PlatoonMemberState partyStatus, bool isPartyLeader)
	{
		this.index = index;
		this.clientName = clientName;
		this.avatarData = avatarData;
		this.partyStatus = partyStatus;
		this.isPartyLeader = isPartyLeader;
	}
}
