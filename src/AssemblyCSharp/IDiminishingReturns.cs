/*
 * Contract exposing a float array of diminishing-returns values and a dispatcher that carries
 * DiminishingReturnsUpdate payloads.
 */
using Svelto.DataStructures;
using Svelto.ES.Legacy;

internal interface IDiminishingReturns
{
    float[] diminishingReturnsValue { get; }

    Svelto.ECS.Legacy.Dispatcher<IDiminishingReturns, DiminishingReturnsUpdate> updateDiminishingReturnsValue { get; }
}
