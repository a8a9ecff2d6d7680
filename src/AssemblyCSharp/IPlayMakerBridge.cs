/*
 * Contract that registers one handler, which takes a Type and a callback receiving a PlayMaker
 * data request.
 */
using System;
using Svelto.ECS.Legacy;
using HutongGames.PlayMaker;

internal interface IPlayMakerBridge
{
    void RegisterDataRequestHandler(Action<Type, Action<PlayMaker.IPlayMakerDataRequest>> handler);
}
