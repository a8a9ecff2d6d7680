using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

// A part of the main context that can start it over: Restart destroys the context's object, which tears the context
// down, and puts the same context on a new object, which builds it again.
internal abstract class ContextBehaviour
{
	[Inject] internal UnityContext Context { private get; set; }

	public void Restart()
	{
		GameObject restarted = new GameObject(Context.gameObject.name);
		Object.Destroy(Context.gameObject);
		restarted.AddComponent(Context.GetType());
	}
}
