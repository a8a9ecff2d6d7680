/*
 * Wraps Steam startup in a lazy singleton. The first GetInstance creates the instance and
 * initialises Steam, with any exception counted as failure. When the user is logged on, it sets
 * the overlay position and makes sure a persistent object carries SteamCore. IsReady is true only
 * when initialisation succeeded and the user was logged on. The instance exists after the first
 * call, so initialisation is never retried.
 */
using Steamworks;
using System;
using UnityEngine;

internal sealed class SteamService
{
	private static SteamService instance;

	private static bool isInitialized;

	private static bool isLoggedOn;

	public static SteamService GetInstance()
	{
		if (instance == null)
		{
			Initialize();
		}
		return instance;
	}

	public bool IsReady()
	{
		if (isInitialized)
		{
			return isLoggedOn;
		}
		return false;
	}

	private static void Initialize()
	{
		// The instance is assigned before Steam starts, so a failed start still leaves GetInstance
		// returning it.
		instance = new SteamService();
		try
		{
			isInitialized = SteamAPI.Init();
		}
		catch (Exception)
		{
			isInitialized = false;
		}
		if (isInitialized)
		{
			isLoggedOn = SteamUser.BLoggedOn();
			if (isLoggedOn)
			{
				SteamUtils.SetOverlayNotificationPosition(ENotificationPosition.k_EPositionTopLeft);
				// An existing object with this name is reused, and the component is added only if
				// missing, so a repeated setup adds no duplicate.
				GameObject gameObject = GameObject.Find(StringLookup.Get(-1237785620));
				if (gameObject == null)
				{
					gameObject = new GameObject(StringLookup.Get(-1237785620));
					UnityEngine.Object.DontDestroyOnLoad(gameObject);
				}
				if (gameObject.GetComponent(typeof(SteamCore)) == null)
				{
					gameObject.AddComponent(typeof(SteamCore));
				}
			}
			else
			{
				Utility.Console.Log(StringLookup.Get(-1237785825));
			}
		}
		else
		{
			Utility.Console.Log(StringLookup.Get(-1237785794));
		}
	}
}

// Runs Steam's callbacks once a frame while Steam is ready.
internal sealed class SteamCore : MonoBehaviour
{
	private void Update()
	{
		SteamAPI.RunCallbacks();
	}
}
