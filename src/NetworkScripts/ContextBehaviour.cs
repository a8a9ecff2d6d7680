using UnityEngine;

// A part of the main context that can start it over: Restart loads the main level again, which tears the context down
// with the scene and builds it again with the scene's GUI.
internal abstract class ContextBehaviour
{
	public void Restart()
	{
		// The load is asynchronous: the current scene and its objects stay until it completes.
		Application.LoadLevelAsync(LoadingRoutineFactory.MainLevel);
	}
}
