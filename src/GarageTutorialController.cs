using System;
using PlayMaker;
using PlayMaker.Tutorial;
using Svelto.IoC;

// The garage tutorial: activated, it loads the player's session state and runs on the tutorial screen's FSM, which may
// go on while the session is loaded and the tutorial not yet completed, and which completes it at its end; the busy
// overlay shows while one of its requests waits on the server.
internal sealed class GarageTutorialController : TutorialControllerBase
{
	public GarageTutorialController(TutorialMessageDispatcher dispatcher) : base(dispatcher)
	{
	}

	[Inject]
	internal BusyService Busy { private get; set; }

	[Inject]
	internal PlayMakerFsmRegistry Fsms { private get; set; }

	public override void Activate()
	{
		// Activating only starts the session load. CanProceed stays false until it is loaded.
		LoadSessionState();
	}

	protected override void RegisterCommands(Action<Action<PlayMakerInputs>, Type> register)
	{
		register(delegate { SubmitWithRetry(); }, typeof(CompleteTutorialNodeInputParameters));
	}

	protected override void RegisterRequests(Action<Type, Action<IPlayMakerDataRequest>> register)
	{
		register(typeof(CanProceedTutorialRequest), delegate(IPlayMakerDataRequest request)
		{
			// The query is answered at once from local state, with no server round trip.
			request.AssignResults(CanProceed());
			request.Execute();
		});
	}

	public override void OnBeforeRequest()
	{
		Busy.ShowBusyOverlay();
	}

	public override void OnAfterRequest()
	{
		Busy.Hide();
	}

	public override void ShowScreen(TutorialScreenBase screen)
	{
		// The FSM is joined and registered before Show, so both are in place when the screen
		// appears.
		PlayMakerActions.Join(screen.stateMachine, this);
		Fsms.Register(screen.stateMachine, null);
		screen.Show();
	}

	public override void Refresh()
	{
		// A refresh reloads the session state, so CanProceed reflects the reloaded state.
		LoadSessionState();
	}

	public override bool CanProceed()
	{
		return IsSessionLoaded() && !IsCompleted();
	}
}
