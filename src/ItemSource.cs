using Svelto.Observer;

// Tells when no item of a kind is active any more.
internal sealed class ItemSource : Observable<ItemDescriptor>
{
}

// Tells when the first item of a kind becomes active.
internal sealed class ItemContext : Observable<ItemDescriptor>
{
}
