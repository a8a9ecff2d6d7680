using Robocraft.GUI;
using UnityEngine;

// The clan season reward screen: the rewards listed, its confirm button, and the open and close animations. The messages
// for it go to its component; refreshing it lists the rewards of its data handler with the clans' avatars.
internal sealed class ClanSeasonRewardScreenView : GenericViewBase
{
	public string VIEW_NAME = "ClanSeasonRewardScreen";
	public GenericListComponent rewardsList;
	public float animationLength = 0.5f;
	internal ClanSeasonRewardScreenComponentHandler dataHandler;
	ClanSeasonRewardComponent component;
	float animationEnd;

	public void InjectController(ClanSeasonRewardComponent rewardComponent)
	{
		component = rewardComponent;
		viewName = VIEW_NAME;
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public bool IsActive()
	{
		return gameObject.activeSelf;
	}

	public void PlayOpenAnimation()
	{
		animationEnd = Time.time + animationLength;
	}

	public void PlayCloseAnimation()
	{
		animationEnd = Time.time + animationLength;
	}

	public bool CurrentAnimationFinished()
	{
		return Time.time >= animationEnd;
	}

	protected override void OnMessage(object message)
	{
		GenericComponentMessage generic = message as GenericComponentMessage;
		if (generic == null)
			return;
		if (generic.Message == MessageType.RefreshData && dataHandler != null)
		{
			GameObject[] rows = rewardsList.SetItems(dataHandler.GetRewardLines());
			for (int i = 0; i < rows.Length; i++)
				rows[i].GetComponentInChildren<UITexture>(true).mainTexture = dataHandler.GetAvatar(i);
		}
		component.HandleMessage(generic);
	}
}

internal static class ClanSeasonRewardScreenComponentNames
{
	public const string CONFIRM_BUTTON_NAME = "ConfirmSeasonRewardButton";
}

// Where the GUI's data handlers are kept, by the view they fill.
internal interface IComponentResourceHandlerRepository
{
	void AddComponentHandler(ClanSeasonRewardScreenView view, ClanSeasonRewardScreenComponentHandler handler);
}

internal sealed class ComponentResourceHandlerRepository : IComponentResourceHandlerRepository
{
	public void AddComponentHandler(ClanSeasonRewardScreenView view, ClanSeasonRewardScreenComponentHandler handler)
	{
		view.dataHandler = handler;
	}
}
