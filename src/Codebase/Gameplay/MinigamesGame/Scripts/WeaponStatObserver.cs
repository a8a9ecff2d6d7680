/*
 * Observes int values published by a SpawnRequestEvent via the base Observer.
 */
using Svelto.Observer.IntraNamespace;

internal sealed class WeaponStatObserver : Observer<int>
{
    public WeaponStatObserver(SpawnRequestEvent observable) : base(observable)
    {
    }
}
