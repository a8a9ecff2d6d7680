/*
 * Once injection finishes, the display hands itself to the injected presenter and listens for the
 * cubes it reveals. Each reveal becomes an action on the engine notifications queue instead of an
 * immediate list entry. SetupScreenAndStateMachine joins the FSM to the presenter, registers it,
 * clears the revealed list and marks the screen running. HideScreen clears that flag, unregisters
 * the FSM and deactivates the object. IsActive reports the flag, not whether the object is active.
 * The remaining setters only store their arguments in public fields.
 */
using System.Collections.Generic;
using Loot;
using PlayMaker;
using Svelto.IoC;
using UnityEngine;

// The salvage crate screen: the crate's award and cube list panels, the crates left, the cube hint popup, the cubes
// revealed and the buy-premium button; its PlayMaker FSM runs the opening, its custom actions call the presenter, and
// it takes the game's FSM commands while the screen runs.
internal sealed class OpenSalvageCrateDisplay : MonoBehaviour, IDependenciesInjectedListener
{
	public PlayMakerFSM stateMachine;
	public bool cubeListShown, awardPanelShown, buyPremiumShown, hintShown, hintShowsStats;
	public int cratesRemaining, hintIndex;
	public string crateInfo;
	public CrateCategory crateIcon;
	public CrateSource awardSource;
	public GameObject hintAnchor;
	public CubeTypeData hintCube;
	public CubeRarity hintRarity;
	public readonly List<string> revealedCubes = new List<string>();
	private bool _running;

	[Inject]
	internal SalvageCrateScreenPresenter Presenter { private get; set; }

	[Inject]
	internal NotificationQueues Notifications { private get; set; }

	[Inject]
	internal PlayMakerFsmRegistry Fsms { private get; set; }

	public void OnDependenciesInjected()
	{
		Presenter.SetDisplay(this);
		// An entry is added only when this queue is advanced. With quantity 3 it reads "3 ", then
		// the cube name, then the rarity in parentheses.
		Presenter.CubeRevealed += (cubeName, quantity, rarity) => Notifications.Enqueue("ENGINE_NOTIFICATIONS_QUEUE", () => revealedCubes.Add(quantity + " " + cubeName + " (" + rarity + ")"));
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void SetupScreenAndStateMachine()
	{
		PlayMakerActions.Join(stateMachine, Presenter);
		Fsms.Register(stateMachine, null);
		// The list is cleared on each setup, but actions from earlier reveals that are still
		// waiting in the queue can add entries afterwards.
		revealedCubes.Clear();
		_running = true;
	}

	public bool IsActive()
	{
		return _running;
	}

	public void HideScreen()
	{
		_running = false;
		Fsms.Unregister(stateMachine);
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		// Also unregisters when the object is destroyed, which covers destruction without
		// HideScreen having run.
		Fsms.Unregister(stateMachine);
	}

	public void ShowCubeListPanel()
	{
		cubeListShown = true;
	}

	public void HideCubeListPanel()
	{
		cubeListShown = false;
	}

	public void setDailyCrateInfo(CrateCategory category, CrateCategory dailyCrateType)
	{
		crateInfo = dailyCrateType.ToString();
	}

	public void setSinglePlayerCrateInfo(int chapter)
	{
		crateInfo = chapter.ToString();
	}

	public void setRebateCrateInfo(string rebateSource)
	{
		crateInfo = rebateSource;
	}

	/// <summary>
	/// Sets crateIcon as well, so whichever of this and SetCurrentCrateIcon runs last decides the
	/// icon.
	/// </summary>
	public void ToggleAwardPanel(bool on, CrateSource source, CrateCategory category)
	{
		awardPanelShown = on;
		awardSource = source;
		crateIcon = category;
	}

	public void SetNumCratesRemaining(int crates)
	{
		cratesRemaining = crates;
	}

	public void SetCurrentCrateIcon(CrateCategory category)
	{
		crateIcon = category;
	}

	public void ToggleBuyPremiumButton(bool shown)
	{
		buyPremiumShown = shown;
	}

	public void ToggleCubeHintPopupOn(bool shown, int cubeIndex, GameObject anchor, bool showStats)
	{
		hintShown = shown;
		hintIndex = cubeIndex;
		hintAnchor = anchor;
		hintShowsStats = showStats;
	}

	public void SetCubeHintPopupInfo(CubeTypeData cube, CubeRarity rarity)
	{
		hintCube = cube;
		hintRarity = rarity;
	}
}
