/*
 * Contract that levels up using the given overclocker level data.
 */
using Loot;
using UnityEngine;

internal interface IOverclockable
{
    void LevelUp(OverclockerLevelData levelData);
}
