// Stand-in for UnityEngine's Color: an RGBA colour with float channels.
namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		/// <summary>
		/// Unity clamps t to 0..1; this stub extrapolates beyond that range.
		/// </summary>
		public static Color Lerp(Color a, Color b, float t) { return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t); }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
		public static Color yellow { get { return new Color(1f, 0.921568632f, 0.0156862754f); } }
	}
}
