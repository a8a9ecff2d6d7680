using Svelto.SignalChain;
using UnityEngine;

// The social screen's player card: the lists' popups and presenters signal it the player chosen, and it shows that player.
internal sealed class PopupSignalType : MonoBehaviour, IChainListener
{
	public UILabel playerName;

	public void Listen<T>(T message)
	{
		FriendSelectedEvent selected = message as FriendSelectedEvent;
		if (selected == null)
			return;
		playerName.text = selected.name;
		gameObject.SetActive(true);
	}
}
