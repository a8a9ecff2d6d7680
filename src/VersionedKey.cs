/*
 * Pairs a string key with an unsigned version; both fields are public and can be changed after
 * construction.
 */
using System;

internal sealed class VersionedKey
{
	public string Key;
	public uint Version;

	public VersionedKey(string key, uint version)
	{
		Key = key;
		Version = version;
	}
}
