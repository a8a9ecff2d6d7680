using System.Collections.Generic;
using UnityEngine;

// The effects playing in the battle.
internal sealed class EffectPool
{
	readonly List<GameObject> playing = new List<GameObject>();

	public void Add(GameObject effect)
	{
		// Duplicates are kept: an effect added twice is listed twice.
		playing.Add(effect);
	}
}
