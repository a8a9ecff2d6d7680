// Stand-in for Steamworks.NET's Callback<T> and GameOverlayActivated_t: handlers registered by Create get each callback Steam posts,
// when the game next calls SteamAPI.RunCallbacks.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public sealed class Callback<T>
	{
		static readonly List<Action<T>> handlers = new List<Action<T>>();
		/// <summary>
		/// A handler stays registered for good here, although Steamworks.NET can unregister it.
		/// </summary>
		public static Callback<T> Create(Action<T> func)
		{
			handlers.Add(func);
			return new Callback<T>();
		}
		internal static void Post(T value) { SteamAPI.posted.Add(() => { foreach (Action<T> h in handlers.ToArray()) h(value); }); }
	}

	public struct GameOverlayActivated_t
	{
		public byte m_bActive;
	}
}
