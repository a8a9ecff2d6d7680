/*
 * Drives the login scene frame by frame and asserts on the levels it asks for, the operation codes
 * the web services receive and the error dialog it opens. Each test starts from a reset engine
 * host, reset servers and cleared static dialog fields, and records Unity log messages until
 * Dispose unhooks it. Load builds the scene from server.txt beside the test binary; LogIn fills
 * the fields, clicks, and runs frames until a level is requested or an error dialog is open. A
 * second class, SnippetTests, shares the main context fixture instead and checks single services
 * built from its container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Authentication;
using ExitGames.Client.Photon;
using GameServer;
using Login;
using Mothership.GUI.Clan;
using Network.Events;
using Robocraft.GUI;
using Simulation.Hardware.Weapons;
using Steamworks;
using Svelto.Command;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;
using Xunit;

// The login scene as the example program builds it, run through its frames with the server stand-in answering from example/server.txt.
public class LoginTests : IDisposable
{
	/// <summary>
	/// Server whose received requests and configured answers the tests read and change.
	/// </summary>
	readonly Server ws = Server.Get("webservices");
	readonly List<string> log = new List<string>();
	/// <summary>
	/// Replaced by each Load, so a second Load reads a freshly built scene.
	/// </summary>
	Login.Login login;

	public LoginTests()
	{
		EngineHost.Reset();
		Server.ResetAll();
		// Both static fields are cleared through reflection so no dialog object from a scene of an
		// earlier test is reused.
		foreach (string field in new[] { "_errorDialogue", "_genericDialogueObject" })
			typeof(ErrorDialogueService).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		ErrorDialogueService.ResetPendingActions();
		// Lets tests assert on analytics lines written to the Unity log.
		Application.logMessageReceived += OnLog;
	}

	public void Dispose()
	{
		// Unhooked so this test's list stops growing when later tests log.
		Application.logMessageReceived -= OnLog;
		EngineHost.Reset();
	}

	void OnLog(string message, string stackTrace, LogType type) { log.Add(message); }

	void Load()
	{
		login = LoginScene.Load(Path.Combine(AppContext.BaseDirectory, "server.txt"));
		// Two frames run after loading, so every test starts from the scene after them.
		EngineHost.RunFrames(2);
	}

	// Types the name and password, clicks the login button, does what is given, and runs frames until the next scene is asked for or an error shows.
	void LogIn(string username, string password, Action clicked = null)
	{
		login.username.value = username;
		login.password.value = password;
		UICamera.Click(login.GetComponentInChildren<LoginButton>().gameObject);
		// Runs after the click but before any frame, so a test can change a server's state while
		// the login is under way.
		clicked?.Invoke();
		// At most 300 frames; the result is not checked here, the tests assert on the state
		// afterwards.
		EngineHost.RunUntil(() => EngineHost.RequestedLevels.Count > 0 || login.errorDialog.isOpen, 300);
	}

	/// <summary>
	/// Null when no dialog is open, so a test can compare against a message or check that none is
	/// shown.
	/// </summary>
	string ErrorShown() { return login.errorDialog.isOpen ? login.errorDialog.Shown.GetMessage() : null; }

	static OperationResponse Answer(short code, params (byte, object)[] parameters)
	{
		// DebugMessage is always "Down for maintenance"; MaintenanceCodeQuitsTheGame expects it in
		// the dialog text.
		var response = new OperationResponse { ReturnCode = code, DebugMessage = "Down for maintenance" };
		foreach (var p in parameters) response.Parameters[p.Item1] = p.Item2;
		return response;
	}

	// Runs body with Steam running for the user the example's server data links to pilot.
	internal static void WithSteam(Action body)
	{
		// The static Steam service instance is cleared before and after, so the next use builds it
		// anew for the host user that is set.
		FieldInfo steam = typeof(SteamService).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic);
		SteamAPI.HostLoggedOnUser = 76561198000000042;
		steam.SetValue(null, null);
		try { body(); }
		finally
		{
			// Restored in finally so a failing body does not leave Steam running for later tests.
			SteamAPI.HostLoggedOnUser = 0;
			steam.SetValue(null, null);
		}
	}

	[Fact]
	public void GoodLoginGoesThroughTheChainToTheSceneLoad()
	{
		Load();
		LogIn("pilot", "hunter2");
		// Only the main level is asked for, once.
		Assert.Equal(new[] { "Main" }, EngineHost.RequestedLevels);
		// The full chain of web service operations in the order they were sent.
		Assert.Equal(new byte[] { 150, 160, 159, 152, 63, 153, 154, 155, 156, 157, 158 }, ws.Received.Select(r => r.OperationCode));
		// The first request carries the anti-cheat user token under key 1.
		Assert.Equal(EasyAntiCheatClient.GetUserToken(), ws.Received[0].Parameters[1]);
		Assert.Equal(("pilot", "2150 [control]"), (User.Instance().Username, User.Instance().UserBuildNo));
		Assert.Contains("[Analytics] raw: LoginFunnel, PlayerLevelValidated", log);
		// The loading screen stays over the level change, and goes a second after the level is in.
		GameObject loading = login.loadingScreen.gameObject;
		// After 50 more frames the loading screen is still up; after 15 more it is gone.
		EngineHost.RunFrames(50);
		Assert.True(loading.activeSelf);
		EngineHost.RunFrames(15);
		Assert.False(loading.activeSelf);
	}

	[Fact]
	public void EmptyNameOrPasswordShowsItsMessageAndEscOpensThePauseMenu()
	{
		Load();
		// Escape held for one frame opens the pause menu before any login.
		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.RunFrame();
		Assert.True(UnityEngine.Object.FindObjectOfType<SetupSplashScreenPauseMenu>().menu.activeSelf);
		LogIn("", "hunter2");
		Assert.Equal("Please enter your user name.", ErrorShown());
		// Confirming closes the dialog, so the next LogIn can wait for a new one.
		login.errorDialog.Shown.GetConfirmAction()();
		LogIn("pilot", "");
		Assert.Equal("Please enter your password.", ErrorShown());
		// Empty fields are caught before any web service request.
		Assert.Empty(ws.Received);
	}

	[Fact]
	public void WrongPasswordShowsTheGameTextAndGoesNoFurther()
	{
		Load();
		LogIn("pilot", "wrong");
		Assert.Equal(("The user name or password is incorrect.", "OK"), (ErrorShown(), login.errorDialog.Shown.GetConfirmLabel()));
		// The wrong password stops the chain before the web services are asked anything.
		Assert.Empty(ws.Received);
	}

	[Fact]
	public void ServerErrorReachesTheErrorDialog()
	{
		Load();
		// The auth server drops the connection before it answers.
		LogIn("pilot", "hunter2", () => Server.Get("auth").Closed = true);
		Assert.Equal("Unable to authenticate.", ErrorShown());
		// The dialog is confirmed and auth reopened before the second try.
		login.errorDialog.Shown.GetConfirmAction()();
		Server.Get("auth").Closed = false;
		// Return code 3 on operation 155; its DebugMessage is expected in the dialog word for
		// word.
		ws.On(155, r => new OperationResponse { ReturnCode = 3, DebugMessage = "Account database offline" });
		LogIn("pilot", "hunter2");
		Assert.Equal("Account database offline", ErrorShown());
		// The failed login leaves no loading screen and asks for no level.
		Assert.False(login.loadingScreen.gameObject.activeSelf);
		Assert.Empty(EngineHost.RequestedLevels);
	}

	[Fact]
	public void MaintenanceAnswerStopsTheLogin()
	{
		Load();
		// Key 1 true marks maintenance and key 2 is its message; operation 63, which follows 152
		// in a good login, is never sent.
		ws.On(152, r => Answer(0, (1, true), (2, "Back at noon")));
		LogIn("pilot", "hunter2");
		Assert.Equal("Back at noon", ErrorShown());
		Assert.DoesNotContain(ws.Received, r => r.OperationCode == 63);
	}

	[Fact]
	public void MaintenanceCodeQuitsTheGame()
	{
		Load();
		// Return code 125 shows the exception name followed by the DebugMessage from Answer, with
		// a Quit button whose action quits once.
		ws.On(155, r => Answer(125));
		LogIn("pilot", "hunter2");
		Assert.Equal(("QuitDueToMaintenanceException: Down for maintenance", "Quit"), (ErrorShown(), login.errorDialog.Shown.GetConfirmLabel()));
		login.errorDialog.Shown.GetConfirmAction()();
		Assert.Equal(1, EngineHost.QuitCount);
	}

	[Fact]
	public void RememberMeStoresTheUserNameEncryptedButNoPasswordAndTheNextStartRestoresIt()
	{
		Load();
		// The click turns remember-me on before logging in.
		UICamera.Click(login.rememberMe.gameObject);
		LogIn("pilot", "hunter2");
		// What is stored under "Username" is not the plain name.
		Assert.NotEqual("pilot", PlayerPrefs.GetString("Username"));
		Assert.False(PlayerPrefs.HasKey("Password"));
		// A new Load reads the stored prefs: name back, password empty, toggle on.
		Load();
		Assert.Equal(("pilot", "", true), (login.username.value, login.password.value, login.rememberMe.value));
	}

	[Fact]
	public void SteamLoginFromTheSteamPanelReachesTheSceneLoad()
	{
		WithSteam(() =>
		{
			Load();
			// With Steam running the normal panel is hidden and the Steam panel's own login button
			// is used.
			Assert.False(login.Panel.gameObject.activeSelf);
			Assert.NotNull(GameObject.Find("SteamCore"));
			UICamera.Click(login.SteamLogin.transform.Find("LoginButton").gameObject);
			EngineHost.RunUntil(() => EngineHost.RequestedLevels.Count > 0, 300);
			Assert.Equal(("pilot", "Main"), (User.Instance().Username, EngineHost.RequestedLevels.Single()));
		});
	}

	[Fact]
	public void ErrorsWaitForTheDialogueAndShowOneAfterAnother()
	{
		int retries = 0;
		// A failing service call with a Retry action is queued before any scene exists, so it
		// waits for the dialog the scene brings.
		var failure = new ServiceBehaviour("Server error", "Unable to load the robot.") { exceptionThrown = new Exception("timeout") };
		failure.SetMainBehaviour(() => retries++, "Retry");
		ErrorDialogueService.ShowServiceError(failure);
		Load();
		ErrorDialogueService.ShowError(new ConfirmationDialogData("Error", "Second"), null, false);
		ConfirmationDialogData first = login.errorDialog.Shown;
		Assert.Equal(("Server error", "Unable to load the robot.", "Retry"), (first.GetTitle(), first.GetMessage(), first.GetConfirmLabel()));
		// Confirming the first runs its Retry action once, and only then is the second error
		// shown, with the default OK label.
		first.GetConfirmAction()();
		Assert.Equal((1, "Second", "OK"), (retries, ErrorShown(), login.errorDialog.Shown.GetConfirmLabel()));
	}

	[Fact]
	public void ErrorWaitsForANewDialogueOnceTheShownOneIsGone()
	{
		// As before any main context: no pooled task of its keeps the login scene's finished routines, so the scene can go.
		TaskRunner.Instance.taskPool = null;
		// The scene is loaded and dropped inside a lambda called at once, so no local of this
		// method refers to it when the collection runs.
		new Action(() =>
		{
			Load();
			ErrorDialogueService.ShowError(new ConfirmationDialogData("Error", "First"), null, false);
			login.errorDialog.Shown.GetConfirmAction()();
			EngineHost.Reset();
			login = null;
		})();
		GC.Collect();
		GC.WaitForPendingFinalizers();
		// Raised with no scene loaded; the next Load's dialog is expected to show it.
		ErrorDialogueService.ShowError(new ConfirmationDialogData("Error", "Second"), null, false);
		Load();
		Assert.Equal("Second", ErrorShown());
	}

	[Fact]
	public void FriendChatCommandsAddAndListFriendsForAPlayerTheAuthServerNamesADeveloper()
	{
		Load();
		var account = new Dictionary<string, object> { { "Username", "pilot" }, { "Token", "t" }, { "Developer", true }, { "Color", "" }, { "OutfitCosmeticIdData", new List<object>() } };
		// Auth operation 1 answers with this account, marked as a developer.
		Server.Get("auth").On(1, r => new OperationResponse { Parameters = { { 1, account } } });
		LogIn("pilot", "hunter2");
		// The main scene loads a frame after the login scene has gone, as the example loads it.
		EngineHost.RunFrame();
		// 169 answers key 149 false, 166 lists Bob online, and 167 reports Bob added.
		var root = MainContextFixture.Start(server =>
		{
			server.On(169, r => new OperationResponse { Parameters = { { 149, false } } });
			server.On(166, r => new OperationResponse { Parameters = { { 2, new[] { "Bob" } }, { 3, new[] { true } } } });
			server.On(167, r => new OperationResponse { Parameters = { { 149, true }, { 2, new[] { "Bob" } } } });
		});
		var commands = root.container.Build<ChatCommandRegistry>();
		commands.Execute("/friend Bob");
		EngineHost.RunFrames(3);
		commands.Execute("/friends");
		EngineHost.RunFrames(3);
		var chat = root.container.Build<ChatLog>().messages;
		// "/friend Bob" sends operation 167 with the name under key 1.
		Assert.Equal("Bob", ws.Received.Find(r => r.OperationCode == 167).Parameters[1]);
		// The last two chat lines answer the two commands in order.
		Assert.Equal(new[] { "Friend added", "Your friends: Bob" }, chat.GetRange(chat.Count - 2, 2));
	}

	[Fact]
	public void FirstLaunchIsLoggedOnceAndOnlyWithAnalyticsOn()
	{
		AnalyticsEvents.SetAnalyticsEnabled(false);
		// With analytics off nothing is logged; the first call with it on logs the line, and the
		// second does not log it again.
		AnalyticsEvents.RecordFirstLaunch();
		AnalyticsEvents.SetAnalyticsEnabled(true);
		AnalyticsEvents.RecordFirstLaunch();
		AnalyticsEvents.RecordFirstLaunch();
		Assert.Single(log, "[Analytics] install: ");
	}
}

// Pieces of uGuiScripts/AnalyticsEvents.cs as the main context builds them.
public class SnippetTests : IClassFixture<MainContextFixture>
{
	/// <summary>
	/// Container of the main context the fixture started once and every test here shares.
	/// </summary>
	readonly Svelto.Context.ContextContainer container;

	public SnippetTests(MainContextFixture fixture)
	{
		container = fixture.root.container;
		// Every server is reset before each test; the tests read what the game server received
		// afterwards.
		Server.ResetAll();
	}

	[Fact]
	public void SupernovaPlaysAtTheAttackersBaseThenEndsTheMatch()
	{
		var teamBase = new GameObject("Base");
		teamBase.transform.position = new Vector3(10, 0, 0);
		// The two tables link team base entry 1 to node 7 and node 7 to the base object; the
		// effect is expected at that base.
		container.Build<HardpointService>().roots[(TargetType.TeamBase, 7)] = teamBase;
		container.Build<AudioService>().nodeIds[(TargetType.TeamBase, 1)] = 7;
		bool ended = false;
		container.Build<NovaEffectSpawner>().SpawnNovaEffect(0, () => ended = true);
		SupernovaEffect effect = UnityEngine.Object.FindObjectOfType<SupernovaEffect>();
		// The effect stands 5 units above the base, the base is hidden, and the effect's base copy
		// gets the ignore-raycast layer and the "Enemy" tag.
		Assert.Equal((new Vector3(10, 5, 0), false, LegConstants.IgnoreRaycastLayer, "Enemy"), (effect.transform.position, teamBase.activeSelf, effect.baseRoot.layer, effect.baseRoot.tag));
		Assert.False(container.Build<ShopService>().canOpen);
		// The match ends between frame 290 and frame 310.
		EngineHost.RunFrames(290);
		Assert.False(ended);
		EngineHost.RunFrames(20);
		Assert.True(ended);
	}

	[Fact]
	public void SteamOverlayOpensTheSignedPageAndRetriesPurchasesOnceClosed()
	{
		LoginTests.WithSteam(() =>
		{
			// The page address is built from request keys 6 and 3, so the opened page shows both
			// the page asked for and the Steam user.
			Server.Get("auth").On(4, r => new OperationResponse { Parameters = { { 1, new Dictionary<string, object> { { "Url", "https://robots.test/" + r.Parameters[6] + "?steam=" + r.Parameters[3] } } } } });
			// The cast holds only while Steam is running inside WithSteam.
			var overlay = (SteamLoginController)container.Build<OverlayFactoryProvider>().CreateOverlay();
			int closed = 0;
			overlay.AddLoginListener(() => closed++);
			((IWebPageOverlay)overlay).OpenPage("shop");
			EngineHost.RunFrames(4);
			Assert.Equal("https://robots.test/shop?steam=76561198000000042", SteamFriends.OverlayPage);
			// Closing the overlay calls the login listener once after a frame.
			SteamAPI.HostCloseOverlay();
			EngineHost.RunFrame();
			Assert.Equal(1, closed);
		});
	}

	[Fact]
	public void WithoutSteamTheOverlayOpensThePageInTheBrowser()
	{
		IWebPageOverlay overlay = container.Build<OverlayFactoryProvider>().CreateOverlay();
		// Without Steam the page goes to the browser, and the overlay still reports itself open.
		overlay.OpenPage("https://robots.test/shop");
		Assert.True(overlay.IsOpen());
		Assert.Equal("https://robots.test/shop", EngineHost.OpenedUrls.Last());
	}

	[Fact]
	public void StopNanoBeamSendsItsPayloadToTheGameServer()
	{
		// Player id 9 as four bytes, low byte first, then the grid position 1, 2, 3.
		byte[] payload = { 9, 0, 0, 0, 1, 2, 3 };
		((IInjectableCommand<object>)container.Build<ICommandBuilder>().Build<StopNanoBeamCommand>()).Inject(new CommandPayload { playerId = 9, gridPosition = new Byte3(1, 2, 3) }).Execute();
		// The command's request reaches the game server only after a frame.
		EngineHost.RunFrame();
		OperationRequest sent = Server.Get("game").Received.Last();
		Assert.Equal((byte)NetworkEvent.StopNanoBeam, sent.Parameters[244]);
		Assert.Equal(payload, sent.Parameters[245]);
	}
}
