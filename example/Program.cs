using System;
using System.IO;
using Login;
using UnityEngine;

// Plays Unity's part for the game's start: loads the login scene, types the user name and password given into its inputs,
// clicks the login button and runs frames until the game asks for the next scene or shows its error dialog; then loads
// the main scene (a frame after the login scene is gone, as a level load takes frames) and runs frames until the main
// context's start-up sequence has finished and its session check has been answered; a refused session shows the game's
// error dialog, and the program stops there with exit code 1.
internal static class Program
{
	static int Main(string[] args)
	{
		if (args.Length != 2)
		{
			Console.WriteLine("usage: dotnet run --project example -- <user name> <password>");
			return 2;
		}
		string level = null;
		EngineHost.LevelRequested += requested => level = requested;
		Login.Login login = LoginScene.Load(Path.Combine(AppContext.BaseDirectory, "server.txt"));
		EngineHost.RunFrames(2);
		login.username.value = args[0];
		login.password.value = args[1];
		UICamera.Click(login.GetComponentInChildren<LoginButton>().gameObject);
		EngineHost.RunUntil(() => level != null || login.errorDialog.isOpen, 600);
		if (level != null)
		{
			Console.WriteLine("Logged in as " + Authentication.User.Instance().Username + "; the game asks for the scene \"" + level + "\".");
			EngineHost.UnloadScene();
			EngineHost.RunFrame();
			MainScene.Load();
			GameServer.Server webServices = GameServer.Server.Get("webservices");
			if (EngineHost.RunUntil(() => Utility.Console.BatchLog && webServices.Received.Exists(r => r.OperationCode == 190), 600))
			{
				EngineHost.RunFrames(2);
				GenericErrorDialogue dialog = UnityEngine.Object.FindObjectOfType<GenericErrorDialogue>();
				if (dialog == null || !dialog.isOpen)
					return 0;
				Console.WriteLine("Error dialog: " + dialog.Shown.GetTitle() + ": " + dialog.Shown.GetMessage() + " [" + dialog.Shown.GetConfirmLabel() + "]");
				return 1;
			}
			Console.WriteLine("The main context's start-up did not finish.");
			return 1;
		}
		ConfirmationDialogData shown = login.errorDialog.Shown;
		Console.WriteLine(shown == null ? "The login did not finish." : "Error dialog: " + shown.GetTitle() + ": " + shown.GetMessage() + " [" + shown.GetConfirmLabel() + "]");
		return 1;
	}
}
