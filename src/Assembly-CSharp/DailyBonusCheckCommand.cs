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
			double totalHours = (DateTime.UtcNow - result).TotalHours;
			if (totalHours < 24.0)
			{
				isReturningPlayer = true;
			}
			GameModeRequest playerReturning = new GameModeRequest("IsReturningPlayer", false, GameModeType.TestMode, isReturningPlayer);
			this.CommandFactory.Build<GameModeCommand>().Inject(playerReturning).Execute();
		}, delegate(ServiceBehaviour behaviour)
		{
			Utility.Console.Log("Login Error");
			ErrorLogger.Log("Startup Error", "Missing last login time", null, null);
		}));
		lastLoginTime.Execute();
	}

	private IServiceRequestFactory _serviceRequestFactory;
}
