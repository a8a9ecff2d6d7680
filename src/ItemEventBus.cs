using Svelto.Observer;

// Where item pickups are told to the HUD: the item, its player and machine, whether it is fully charged, and where.
internal sealed class ItemEventBus : Observable<BlockInfo>
{
}
