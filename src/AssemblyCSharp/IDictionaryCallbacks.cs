/*
 * Contract that registers listeners which receive a dictionary mapping uint keys to uint values.
 */
using Simulation;
using System.Collections.Generic;

internal interface IDictionaryCallbacks
{
    void AddDictionaryListener(System.Action<IDictionary<uint, uint>> listener);
}
