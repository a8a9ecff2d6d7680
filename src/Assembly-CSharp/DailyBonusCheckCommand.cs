/*
 * Screen step that checks server time before entering test mode. If the player may enter game
 * modes, it asks the server for a time, builds a test-mode GameModeCommand flagged as a returning
 * player when that time is under 24 hours old, and returns None while waiting. Otherwise it
 * returns Push at once.
 */
using System;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class DailyBonusCheckCommand : TestModeScreenComponent
{
	[Inject]
	public IServiceRequestFactory RequestFactory
	{
		protected get
		{
			return this._serviceRequestFactory;
		}
		set
		{
			this._serviceRequestFactory = value;
		}
	}

	public override ScreenResult OnShow()
	{
		if (this.Permissions.CanEnterGameModes())
		{
			this.RequestLastLoginTime();
			return ScreenResult.None;
		}
		return ScreenResult.Push;
	}

	protected void RequestLastLoginTime()
	{
		ServerTimeRequest lastLoginTime = this.RequestFactory.Create<ServerTimeRequest>();
		lastLoginTime.SetAnswer(new ServiceAnswer<DateTime>(delegate(DateTime result)
		{
			bool isReturningPlayer = false;
			// For example, a time 10 hours ago gives 10 < 24, so the player counts as returning;
			// at 30 hours the flag stays false.
			if ((DateTime.UtcNow - result).TotalHours < 24.0)
			{
				isReturningPlayer = true;
			}
			this.CommandFactory.Build<GameModeCommand>().Inject(new GameModeRequest("IsReturningPlayer", false, GameModeType.TestMode, isReturningPlayer)).Execute();
		}, delegate(ServiceBehaviour behaviour)
		{
			// On error, the failure is only logged and no game mode command is built.
			Utility.Console.Log("Login Error");
			ErrorLogger.Log("Startup Error", "Missing last login time", null, null);
		}));
		lastLoginTime.Execute();
	}

	private IServiceRequestFactory _serviceRequestFactory;
}
