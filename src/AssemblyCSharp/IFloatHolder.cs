/*
 * Contract with a getter and a setter for a float cooldown value.
 */
using HutongGames.PlayMaker;
using Svelto.ECS.Legacy;
using UnityEngine;
using Svelto.ES.Legacy;

internal interface IFloatHolder
{
    float GetCooldown();

    void SetCooldown(float value);
}
