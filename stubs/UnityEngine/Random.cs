// Stand-in for UnityEngine's Random: a shared random number generator.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random generator = new System.Random();
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return min >= max ? min : generator.Next(min, max); }
	}
}
