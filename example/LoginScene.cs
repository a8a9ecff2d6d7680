/*
 * Builds the login scene in code and sets up the servers' answers. Load first passes the data
 * file's lines to Serve, which registers handlers on the "auth" and "webservices" servers. It then
 * creates the GameObjects under an inactive root and wires each UI callback to its Login or dialog
 * method. Child, Dialog and Button are the building helpers. Answer turns an account line into the
 * auth reply, and Value parses one typed parameter of an op or fail line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ExitGames.Client.Photon;
using GameServer;
using Login;
using UnityEngine;

// The login scene as Unity loads it: the server stand-in gets its accounts and answers from the data file, then the scene's
// GameObjects and components are made with their inspector values; Login wakes last, once everything it refers to is there.
internal static class LoginScene
{
	public static Login.Login Load(string serverData)
	{
		// Serve runs before the root is activated, so every handler is registered before Login
		// wakes and can send a request.
		Serve(File.ReadAllLines(serverData));
		GameObject root = new GameObject("Login");
		// The root starts inactive so that no Awake under it runs while the fields below are still
		// unset; its children stay inactive in the hierarchy until the root is activated at the
		// end.
		root.SetActive(false);
		Login.Login login = root.AddComponent<Login.Login>();
		GameObject panel = Child(root, "Panel");
		login.Panel = panel.AddComponent<UIPanel>();
		login.username = Child(panel, "Username").AddComponent<UIInput>();
		login.username.onSubmit.Add(new EventDelegate(login.OnSubmitUsername));
		login.password = Child(panel, "Password").AddComponent<UIInput>();
		login.password.onSubmit.Add(new EventDelegate(login.OnSubmitPassword));
		login.rememberMe = Child(panel, "RememberMe").AddComponent<UIToggle>();
		login.rememberMe.onChange.Add(new EventDelegate(login.OnValueChangeRememberMe));
		Child(panel, "LoginButton").AddComponent<LoginButton>();
		login.PanelDark = Child(panel, "PanelDark").AddComponent<UISprite>();
		login.LoginWithSteam = Button(panel, "LoginWithSteam", login.OnSwapToSteamLoginClicked);
		login.version = Child(panel, "Version").AddComponent<UILabel>();
		login.steamLogo = Child(root, "SteamLogo");
		login.SteamLogin = Child(root, "SteamLogin").AddComponent<SteamLogin>();
		Button(login.SteamLogin.gameObject, "LoginButton", login.SteamLogin.OnClickSteamLogin);
		login.EmailCapture = Dialog<EmailCapture>(root, "EmailCapture");
		login.EmailCapture.email = Child(login.EmailCapture.gameObject, "Email").AddComponent<UIInput>();
		Button(login.EmailCapture.gameObject, "Submit", login.EmailCapture.OnClickSubmit);
		login.startTutorialController = Dialog<TutorialStartController>(root, "TutorialStart");
		Button(login.startTutorialController.gameObject, "Close", login.startTutorialController.OnClickClose);
		login.accountUnverifiedDialog = Dialog<AccountUnverifiedDialog>(root, "AccountUnverified");
		Button(login.accountUnverifiedDialog.gameObject, "Close", login.accountUnverifiedDialog.OnClickClose);
		// A null parent leaves the error dialog at the top level, outside the inactive root, and
		// Dialog keeps it inactive until it is shown.
		login.errorDialog = Dialog<GenericErrorDialogue>(null, "ErrorDialog");
		// The loading screen and the pause menu are top-level and active, so their components wake
		// as they are added, before Login does.
		login.loadingScreen = new GameObject("LoadingScreen").AddComponent<GenericLoadingScreen>();
		SetupSplashScreenPauseMenu pauseMenu = new GameObject("PauseMenu").AddComponent<SetupSplashScreenPauseMenu>();
		pauseMenu.menu = Child(pauseMenu.gameObject, "Menu");
		pauseMenu.menu.SetActive(false);
		// Activating the root wakes Login and all its active children in one step, with every
		// field already assigned.
		root.SetActive(true);
		return login;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		if (parent != null)
			child.transform.SetParent(parent.transform, false);
		return child;
	}

	static T Dialog<T>(GameObject parent, string name) where T : Component
	{
		GameObject dialog = Child(parent, name);
		// The object is deactivated before the component is added, so the component's Awake waits
		// until the dialog is first activated.
		dialog.SetActive(false);
		return dialog.AddComponent<T>();
	}

	static UIButton Button(GameObject parent, string name, EventDelegate.Callback onClick)
	{
		UIButton button = Child(parent, name).AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(onClick));
		return button;
	}

	// "account" lines are the auth server's accounts (operation 1 logs in by name and password, 2 by Steam id, 3 links a
	// Steam id to an account); "op" and "fail" lines are the web-services server's answers.
	static void Serve(string[] lines)
	{
		// Each value is the whole account line split on spaces: for "account bob pw red 123", a[1]
		// is "bob", a[2] is "pw", a[3] is "red" (the colour) and a[4] is "123" (the Steam id). A
		// repeated name replaces the earlier line.
		Dictionary<string, string[]> accounts = new Dictionary<string, string[]>();
		Server webServices = Server.Get("webservices"), auth = Server.Get("auth");
		foreach (string line in lines)
		{
			string[] fields = line.Split('|');
			// Splitting into at most four parts keeps spaces in the message. For example, "fail 5
			// 2 Bad request" gives operation 5, return code 2 and the text "Bad request".
			string[] head = fields[0].Trim().Split(' ', 4);
			if (head[0] == "account")
				accounts[head[1]] = line.Split(' ');
			else if (head[0] == "op" || head[0] == "fail")
			{
				short returnCode = head[0] == "fail" ? short.Parse(head[2]) : (short)0;
				string text = head[0] == "fail" ? head[3] : null;
				// Each field after a '|' is "key=typed value", split only at the first '='. For
				// example, "3=i:42" maps byte 3 to the int 42. A repeated key throws.
				Dictionary<byte, object> parameters = fields.Skip(1).Select(f => f.Trim().Split('=', 2)).ToDictionary(p => byte.Parse(p[0]), p => Value(p[1]));
				// Each reply gets a fresh copy of the parameter dictionary, so changing one
				// reply's parameters leaves the next reply to the same operation unchanged.
				webServices.On(byte.Parse(head[1]), r => new OperationResponse { ReturnCode = returnCode, DebugMessage = text, Parameters = new Dictionary<byte, object>(parameters) });
			}
		}
		// Parameter 1 is the name and parameter 2 the password. An unknown name or a password
		// mismatch yields null.
		Func<OperationRequest, string[]> byPassword = r => accounts.TryGetValue((string)r.Parameters[1], out string[] a) && a[2] == (string)r.Parameters[2] ? a : null;
		auth.On(1, r => Answer(byPassword(r)));
		// A Steam login finds the first account whose a[4] equals parameter 3 as a string. No
		// match gives null, which Answer turns into wrong credentials.
		auth.On(2, r => Answer(accounts.Values.FirstOrDefault(a => a[4] == r.Parameters[3].ToString())));
		auth.On(3, r =>
		{
			string[] account = byPassword(r);
			// Writing the id into the stored array links it, so a later operation 2 with that
			// Steam id finds this account.
			if (account != null)
				account[4] = r.Parameters[3].ToString();
			return Answer(account);
		});
	}

	static OperationResponse Answer(string[] account)
	{
		// Null covers an unknown name, a wrong password and an unlinked Steam id alike.
		if (account == null)
			return new OperationResponse { ReturnCode = 1, DebugMessage = "#WrongCredentials" };
		// Every successful login gets a new random token. Developer is always false and the outfit
		// list is always empty.
		Dictionary<string, object> data = new Dictionary<string, object>
		{
			{ "Username", account[1] }, { "Token", Guid.NewGuid().ToString() }, { "Developer", false }, { "Color", account[3] }, { "OutfitCosmeticIdData", new List<object>() }
		};
		// ReturnCode is left at its default of 0, which is success, and the account data goes in
		// parameter 1.
		return new OperationResponse { Parameters = { { 1, data } } };
	}

	static object Value(string typed)
	{
		// The format is a type letter, one separator character, then the value: "f:1.5" yields the
		// float 1.5. An unknown letter returns the value as a string.
		string value = typed.Substring(2);
		switch (typed[0])
		{
			case 'i': return int.Parse(value);
			case 'l': return long.Parse(value);
			case 'u': return uint.Parse(value);
			// The invariant culture makes "1.5" parse the same under any locale.
			case 'f': return float.Parse(value, CultureInfo.InvariantCulture);
			case 'b': return bool.Parse(value);
			// "m:a=1,b=2" gives a string-to-int map {a: 1, b: 2}.
			case 'm': return value.Split(',').Select(e => e.Split('=')).ToDictionary(e => e[0], e => int.Parse(e[1]));
			default: return value;
		}
	}
}
