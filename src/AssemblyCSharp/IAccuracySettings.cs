/*
 * Contract of four read-write float accuracy values: a total, and modifiers for the crosshair, for
 * repeated firing and for movement.
 */
using Simulation;
using Svelto.ECS.Legacy;

internal interface IAccuracySettings
{
    float totalAccuracy { get; set; }

    float crosshairAccuracyModifier { get; set; }

    float repeatFiringModifier { get; set; }

    float movementAccuracyModifier { get; set; }
}
