/*
 * Contract holding a read-write stopped flag and, beside it, the previous stopped state.
 */
using HutongGames.PlayMaker;
using UnityEngine;

internal interface IStoppable
{
    bool stopped { get; set; }

    bool previousStoppedState { get; set; }
}
