/*
 * A sealed Svelto observable carrying int values, with no members of its own.
 */
using Svelto.Observer;

internal sealed class SpawnRequestEvent : Observable<int>
{
}
