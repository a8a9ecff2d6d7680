// Stand-in for UnityEngine's Time: game time advanced by EngineHost's frames (realtimeSinceStartup advances with them too).
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// This stays the frame's delta in every callback. In Unity it reads as fixedDeltaTime
		/// inside FixedUpdate.
		/// </summary>
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		internal static int frameCount;
		internal static void Advance(float delta)
		{
			frameCount++;
			deltaTime = delta;
			time += delta;
			realtimeSinceStartup += delta;
		}
	}
}
