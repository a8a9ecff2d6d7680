/*
 * Handles a won battle. It records the result, marks the HUD as over, releases the room, runs a
 * battle-start command and sends a start-game request, then plays a win effect. Once the effect's
 * animation stops, it opens the battle stats screen. The services are property-injected, so every
 * one of them must be set before Execute runs.
 */
using Fabric;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using System.Collections;
using UnityEngine;

internal sealed class GameWonCommand : ICommand
{
	private ICommandBuilder commandBuilder;

	private IGameObjectFactory viewFactory;

	private GameResultService gameEndNotifier;

	private ViewModel guiNavigator;

	private HudPanel hudController;

	private SessionService sessionResetter;

	private IServiceRequestFactory serviceRequests;

	[Inject]
	public ICommandBuilder CommandBuilder
	{
		private get
		{
			return commandBuilder;
		}
		set
		{
			commandBuilder = value;
		}
	}

	[Inject]
	public IGameObjectFactory ViewFactory
	{
		private get
		{
			return viewFactory;
		}
		set
		{
			viewFactory = value;
		}
	}

	[Inject]
	public GameResultService GameEndNotifier
	{
		private get
		{
			return gameEndNotifier;
		}
		set
		{
			gameEndNotifier = value;
		}
	}

	[Inject]
	public ViewModel GuiNavigator
	{
		private get
		{
			return guiNavigator;
		}
		set
		{
			guiNavigator = value;
		}
	}

	[Inject]
	public HudPanel HudController
	{
		private get
		{
			return hudController;
		}
		set
		{
			hudController = value;
		}
	}

	[Inject]
	internal SessionService SessionResetter
	{
		private get
		{
			return sessionResetter;
		}
		set
		{
			sessionResetter = value;
		}
	}

	[Inject]
	internal IServiceRequestFactory ServiceRequests
	{
		private get
		{
			return serviceRequests;
		}
		set
		{
			serviceRequests = value;
		}
	}

	public void Execute()
	{
		GameEndNotifier.SetResult(Simulation.GameStateResult.Won);
		HudController.SetBattleOver(true);
		SessionResetter.ReleaseRoom();
		// The battle-start command and the start-game request run only after the room is released.
		CommandBuilder.Build<BattleStartCommand>().Execute();
		ServiceRequests.Create<StartGameRequest, bool>(true).Execute();
		PlayWinEffect();
	}

	private void PlayWinEffect()
	{
		GameObject gameObject = ViewFactory.Build(StringLookup.Get(-1237805758));
		EventManager.Instance.PostEvent(StringLookup.Get(-1237805700), EventAction.PlaySound);
		// The stats screen waits on the animation in a task, so Execute returns right away.
		TaskRunner.Instance.Run(WaitForAnimation(gameObject.GetComponent<Animation>()));
	}

	private IEnumerator WaitForAnimation(Animation animation)
	{
		// Polls once per frame until the animation stops playing.
		while (animation.isPlaying)
		{
			yield return null;
		}
		GuiNavigator.ShowScreen(GuiScreens.BattleStatsScreen);
	}
}
