/*
 * Lets other code read the Transform of a cube through one property.
 */
using UnityEngine;

internal interface HealthComponent
{
	Transform CubeTransform { get; }
}
