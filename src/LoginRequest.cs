using System;
using System.Collections;
using System.Collections.Generic;
using Authentication;
using Svelto.Tasks;

// Asks the auth server for a page of the game's site with the player logged in on it, as a task the caller can stop; the
// answer's "Url" is the page's address to open.
internal sealed class LoginRequest
{
	public ITaskRoutine RequestPage(string username, bool steam, ulong steamId, string buildNo, string page, Action<Dictionary<string, object>, string> onSuccess, Action<Exception> onError)
	{
		// The routine starts at once; the returned handle lets the caller stop it.
		ITaskRoutine task = TaskRunner.Instance.AllocateNewTaskRoutine().SetEnumerator(Request(username, steam, steamId, buildNo, page, onSuccess, onError));
		task.Start();
		return task;
	}

	/// <summary>
	/// Polls once per frame until one callback fires; if neither ever does, it runs until stopped.
	/// </summary>
	static IEnumerator Request(string username, bool steam, ulong steamId, string buildNo, string page, Action<Dictionary<string, object>, string> onSuccess, Action<Exception> onError)
	{
		Dictionary<string, object> answer = null;
		Exception error = null;
		RoboAuthService.RequestWebPage(username, steam, steamId, buildNo, page, data => answer = data, e => error = e);
		while (answer == null && error == null)
			yield return null;
		if (error != null)
			onError(error);
		else
			onSuccess(answer, (string)answer["Url"]);
	}
}
