using HutongGames.PlayMaker;
using Svelto.ECS.Legacy;
using UnityEngine;
using Svelto.ES.Legacy;

internal interface IFloatHolder
{
    float GetFloat();

    void SetFloat(float value);
}
