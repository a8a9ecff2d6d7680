/*
 * Value record of a selection result: a success flag, a failure reason string and a set of friend
 * names.
 */
using Robocraft.GUI;
using Services.Web.SnapNet;
using Simulation.Interfaces;
using System.Collections.Generic;
using UnityEngine;

internal struct SelectionState2
{
    public bool Succeeded;

    public string FailureReason;

    /// <summary>
    /// A HashSet keeps each name only once; in a default struct this field is null until it is
    /// assigned.
    /// </summary>
    public HashSet<string> FriendNames;
}
