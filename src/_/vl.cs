using Svelto.Observer;

internal sealed class vl : Observable<int>
{
}
