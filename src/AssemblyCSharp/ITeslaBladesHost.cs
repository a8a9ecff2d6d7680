/*
 * Contract exposing the read-only parent GameObject of the tesla blades.
 */
using UnityEngine;

internal interface ITeslaBladesHost
{
    GameObject teslaBladesParentGameObject { get; }
}
