using System.Collections;
using Svelto.Tasks;
using UnityEngine;

// The routines that cover a scene change with the loading screen.
internal static class LoadingRoutineFactory
{
	// The level the game goes to after login.
	internal const string MainLevel = "Main";
	const float SecondsShownAfterLoad = 1f;

	// Loads the main level (added to this scene, or in its place) with the loading screen kept over the change, and hides
	// the screen a moment after the level is in.
	public static ITaskRoutine WaitForSceneLoadThenDeactivateLoadingIconAfterDuration(bool additive, GenericLoadingScreen loadingScreen)
	{
		// Kept over the scene change so the coroutine it runs lives on.
		Object.DontDestroyOnLoad(loadingScreen.gameObject);
		ITaskRoutine routine = TaskRunner.Instance.AllocateNewTaskRoutine().SetEnumerator(LoadLevel(additive, loadingScreen));
		routine.Start();
		return routine;
	}

	// The scene that asks for the level stops the task runner's routines as it goes, before the level is in: the loading
	// screen, kept over the change, waits for the level itself.
	static IEnumerator LoadLevel(bool additive, GenericLoadingScreen loadingScreen)
	{
		AsyncOperation load = additive ? Application.LoadLevelAdditiveAsync(MainLevel) : Application.LoadLevelAsync(MainLevel);
		// Runs on the loading screen, not the task runner, whose routines stop with this scene.
		loadingScreen.StartCoroutine(HideAfterLoad(load, loadingScreen));
		yield break;
	}

	static IEnumerator HideAfterLoad(AsyncOperation load, GenericLoadingScreen loadingScreen)
	{
		while (!load.isDone)
			yield return null;
		// The screen stays one second after the level is in.
		yield return new WaitForSeconds(SecondsShownAfterLoad);
		loadingScreen.gameObject.SetActive(false);
	}
}
