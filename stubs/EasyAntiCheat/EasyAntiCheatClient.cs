// Stand-in for the EasyAntiCheat client runtime: always ready, it hands out this session's user token (random bytes, made once).
using System;
using System.Security.Cryptography;

public static class EasyAntiCheatClient
{
	static readonly byte[] token = RandomNumberGenerator.GetBytes(32);
	public static void WaitForReady(Action onReady, Action<string> onError) { onReady(); }
	public static byte[] GetUserToken() { return (byte[])token.Clone(); }
}
