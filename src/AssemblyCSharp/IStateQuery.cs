/*
 * Contract with one query that reports whether its implementer is ready.
 */
using Simulation;
using Svelto.ECS.Legacy;

internal interface IStateQuery
{
    bool IsReady();
}
