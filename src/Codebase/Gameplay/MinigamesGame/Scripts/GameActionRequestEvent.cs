/*
 * A sealed Svelto observable of int values that adds nothing to Observable<int>.
 */
using Svelto.Observer;

internal sealed class GameActionRequestEvent : Observable<int>
{
}
