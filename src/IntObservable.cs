/*
 * An Observable of int that adds nothing to its base.
 */
using Svelto.Observer;

internal sealed class IntObservable : Observable<int>
{
}
