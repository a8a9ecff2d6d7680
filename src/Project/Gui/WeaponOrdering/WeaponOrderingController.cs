/*
 * Keeps the weapon firing order of the garage machine in step with its cubes and the reorder view.
 * When a machine loads, its saved WeaponOrder is fetched by id and replaces orderedItems. Adding
 * or removing activable cubes through ItemService updates that list and the view's buttons.
 * Reordering in the view rebuilds the list and asks OrderSaver to save it. Listeners are attached
 * once dependencies are injected and detached when the framework is destroyed.
 */
using System;
using System.Linq;
using Mothership;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

sealed class WeaponOrderingController : IWaitForFrameworkDestruction, IDependenciesInjectedListener
{
    WeaponOrder orderedItems;
    /// <summary>
    /// True when orderedItems holds any positive id. OnCubeAdded uses it to choose between
    /// AddFirstButton and AddButton.
    /// </summary>
    bool hasOrderedItems;

    [Inject]
    internal WeaponOrderingView OrderingView { private get; set; }

    [Inject]
    internal NodeRepository ItemService { private get; set; }

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    [Inject]
    internal MachineLoadEvents Garage { private get; set; }

    [Inject]
    internal WeaponOrderSaver OrderSaver { private get; set; }

    [Inject]
    internal ItemCubeCounter ItemCountService { private get; set; }

    [Inject]
    internal BusyService Busy { private get; set; }

    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
        // Registration waits for injection because the services it uses are injected properties.
        Garage.AddLoadedListener(new Action<uint>(LoadOrdering));
        OrderingView.AddOrderChangedListener(new Action<WeaponReorderButton[]>(OnWeaponOrderChanged));
        OrderingView.AddItemSelectedListener(new Action<int>(OnItemSelected));
        ItemService.AddEntryRemovedListener(new Action<ChunkDamageEntry>(OnCubeRemoved));
        ItemService.AddEntryAddedListener(new Action<ChunkDamageEntry>(OnCubeAdded));
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        // Removal passes new delegates. .NET delegates compare equal by target and method, so
        // these match the ones added.
        Garage.RemoveLoadedListener(new Action<uint>(LoadOrdering));
        OrderingView.RemoveOrderChangedListener(new Action<WeaponReorderButton[]>(OnWeaponOrderChanged));
        OrderingView.RemoveItemSelectedListener(new Action<int>(OnItemSelected));
        ItemService.RemoveEntryRemovedListener(new Action<ChunkDamageEntry>(OnCubeRemoved));
        ItemService.RemoveEntryAddedListener(new Action<ChunkDamageEntry>(OnCubeAdded));
    }

    public WeaponOrder GetOrderedItems()
    {
        return orderedItems;
    }

    void LoadOrdering(uint id)
    {
        Busy.Show(StringLookup.Get(-1237746314));
        // The machine id is passed to the request as a nullable uint. A successful answer hides
        // the busy indicator and replaces the whole order.
        IServiceRequest request = RequestFactory.Create<LoadWeaponOrderRequest, uint?>(id).SetAnswer(new ServiceAnswer<SlotWeaponOrder>(response =>
        {
            Busy.Hide();
            orderedItems = response.order;
            UpdateHasOrderedItems();
        }, OnLoadFailed));
        request.Execute();
    }

    void OnLoadFailed(ServiceBehaviour behaviour)
    {
        Busy.Hide();
        // The callback given to the error dialog shows the same busy message again.
        ErrorDialogueService.ShowServiceError(behaviour, () => Busy.Show(StringLookup.Get(-1237746314)));
    }

    void OnCubeAdded(ChunkDamageEntry entry)
    {
        ItemDescriptor itemDescriptor = entry.GetCubeInfo().itemData;
        // Only cubes that have a descriptor and are activable take part in the ordering.
        if (itemDescriptor != null && itemDescriptor.isActivable)
        {
            int itemKey = EntityDescriptorFactory.GetItemId(itemDescriptor);
            // An id not yet in the order gets a new button, the first button when nothing positive
            // is ordered yet. A known id is placed at its saved position.
            if (!orderedItems.Contains(itemKey))
            {
                if (hasOrderedItems)
                {
                    OrderingView.AddButton(itemKey);
                }
                else
                {
                    OrderingView.AddFirstButton(itemKey);
                }
            }
            else
                OrderingView.InsertButtonInOrder(itemKey, orderedItems);
            // The id is added in both branches, and the list is then treated as non-empty.
            orderedItems.Add(itemKey);
            hasOrderedItems = true;
        }
    }

    void OnCubeRemoved(ChunkDamageEntry entry)
    {
        ItemDescriptor itemDescriptor = entry.GetCubeInfo().itemData;
        if (itemDescriptor != null && itemDescriptor.isActivable)
        {
            // The entry is dropped only when the last cube of that item is gone. With two copies,
            // removing one leaves a count of 1 and the order is kept.
            if (ItemCountService.CountCubes(itemDescriptor) == 0u)
            {
                int itemKey = EntityDescriptorFactory.GetItemId(itemDescriptor);
                orderedItems.Remove(itemKey);
                UpdateHasOrderedItems();
            }
        }
    }

    void OnWeaponOrderChanged(WeaponReorderButton[] buttons)
    {
        // The list is rebuilt from the buttons in display order, skipping Empty buttons, and then
        // the save runs.
        orderedItems.Clear();
        for (int i = 0; i < buttons.Length; i++)
        {
            WeaponReorderButton button = buttons[i];
            if (button.buttonState != WeaponReorderButton.ButtonState.Empty)
            {
                orderedItems.Add(button.itemDescriptorKey);
            }
        }
        OrderSaver.SaveOrder();
    }

    void OnItemSelected(int itemKey)
    {
        // Key 0 stands for no item, so nothing is selected.
        if (itemKey != 0)
        {
            ItemService.SelectItem(itemKey);
        }
    }

    void UpdateHasOrderedItems()
    {
        // Ids above zero count as ordered. For example, an order of [0, 0, 17] returns true at
        // index 2, while [0, 0] leaves the flag false.
        for (int i = 0; i < orderedItems.Count(); i++)
        {
            if (orderedItems._order[i] > 0)
            {
                hasOrderedItems = true;
                return;
            }
        }
        hasOrderedItems = false;
    }
}
