using System.Collections.Generic;
using UnityEngine;

// The names of the game's Fabric audio events by number; they ship in Resources/AudioFabricEvents.txt as "number<TAB>name" lines.
internal static class AudioFabricEvent
{
	public static readonly Dictionary<int, string> StringEvents = new Dictionary<int, string>();

	static AudioFabricEvent()
	{
		foreach (string line in ((TextAsset)Resources.Load("AudioFabricEvents")).text.Split('\n'))
		{
			// TrimEnd handles Windows line ends. Lines without exactly one tab, blank ones
			// included, are skipped.
			string[] parts = line.TrimEnd('\r').Split('\t');
			if (parts.Length == 2)
				StringEvents[int.Parse(parts[0])] = parts[1];
		}
	}

	public static string Name(AudioFabricGameEvents gameEvent)
	{
		// An event missing from the file throws KeyNotFoundException.
		return StringEvents[(int)gameEvent];
	}
}

// The game's menu sounds, by their number among the audio events.
internal enum AudioFabricGameEvents
{
	UIMenuOpen = 20,
	UIMenuClosed = 21
}
