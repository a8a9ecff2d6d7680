/*
 * Contract that handles a DespawnGrid together with data of any object type.
 */
using Simulation;
using Svelto.ES.Legacy;

internal interface IObjectHandler
{
    void HandleObject(DespawnGrid grid, object data);
}
