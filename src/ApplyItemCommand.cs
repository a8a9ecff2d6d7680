/*
 * Command that uses an item. Inject stores an ItemUseRequest payload, then Execute uses that item
 * in the inventory, drops used-up items, reloads equipment and runs the notifier's scheduled work
 * at once.
 */
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;
using Svelto.ServiceLayer;

sealed class ApplyItemCommand : ICommand, IInjectableCommand
{
    public ApplyItemCommand()
    {
    }

    [Inject] public InventoryModel Inventory { private get; set; }
    [Inject] public EquipmentModel Equipment { private get; set; }
    [Inject] public ItemNotifier Notifier { private get; set; }

    ItemUseRequest _request;

    public ICommand Inject(object payload)
    {
        // The as-cast leaves _request null for any other payload, so Inject must be given an
        // ItemUseRequest before Execute runs.
        _request = payload as ItemUseRequest;
        return this;
    }

    public void Execute()
    {
        Inventory.UseItem(_request.itemId);
        Inventory.RemoveUsedUpItems();
        Equipment.Reload();
        Notifier.RunScheduledNow();
    }
}
