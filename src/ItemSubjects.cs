using Svelto.Observer;
using Svelto.Observer.IntraNamespace;

// A player activating an item, by player id.
internal sealed class ItemActivatedObservable : Observable<int>
{
}

/// <summary>
/// Observes item activations; each value is the activating player's id.
/// </summary>
internal sealed class IntSubject : Observer<int>
{
	public IntSubject(ItemActivatedObservable observable) : base(observable)
	{
	}
}

// The first item of a kind that became active.
internal sealed class ItemDescriptorSubject : Observer<ItemDescriptor>
{
	public ItemDescriptorSubject(ItemContext observable) : base(observable)
	{
	}
}

// An item kind none of whose items is active any more.
internal sealed class EquippedItemSubject : Observer<ItemDescriptor>
{
	public EquippedItemSubject(ItemSource observable) : base(observable)
	{
	}
}
