/*
 * Svelto observer of int values, bound to a GameActionRequestEvent observable through the base
 * constructor.
 */
using Svelto.Observer.IntraNamespace;

internal sealed class PlayerCountObserver : Observer<int>
{
    public PlayerCountObserver(GameActionRequestEvent observable) : base(observable)
    {
    }
}
