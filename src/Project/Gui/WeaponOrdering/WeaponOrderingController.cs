using System;
using System.Linq;
using Mothership;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

sealed class WeaponOrderingController : IWaitForFrameworkDestruction, IDependenciesInjectedListener
{
    bhe orderedItems;
    bool hasOrderedItems;

    [Inject]
    internal bol OrderingView { private get; set; }

    [Inject]
    internal NodeRepository ItemService { private get; set; }

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    [Inject]
    internal dpb TimeService { private get; set; }

    [Inject]
    internal ayc SessionService { private get; set; }

    [Inject]
    internal bqy ItemCountService { private get; set; }

    [Inject]
    internal BusyService LoadingService { private get; set; }

    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
        TimeService.akyq(new Action<uint>(LoadOrdering));
        OrderingView.wxv(new Action<WeaponReorderButton[]>(OnWeaponOrderChanged));
        OrderingView.wxx(new Action<int>(OnItemSelected));
        ItemService.__nfa7c18b47365c69af6818b7d(new Action<ChunkDamageEntry>(OnCubeRemoved));
        ItemService.__n7f30ad813dc4c3637aa62721(new Action<ChunkDamageEntry>(OnCubeAdded));
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        TimeService.akyr(new Action<uint>(LoadOrdering));
        OrderingView.wxw(new Action<WeaponReorderButton[]>(OnWeaponOrderChanged));
        OrderingView.wxy(new Action<int>(OnItemSelected));
        ItemService.__n0b401c4b4ff15f02a21093db(new Action<ChunkDamageEntry>(OnCubeRemoved));
        ItemService.__n9417ca1e3694ceb3ac4d76bd(new Action<ChunkDamageEntry>(OnCubeAdded));
    }

    public bhe GetOrderedItems()
    {
        return orderedItems;
    }

    void LoadOrdering(uint id)
    {
        LoadingService.Show(StringLookup.Get(-1237746314));
        IServiceRequest request = RequestFactory.Create<aze, uint?>(id).SetAnswer(new ServiceAnswer<dtf>(response =>
        {
            LoadingService.Hide();
            orderedItems = response.amfs;
            UpdateHasOrderedItems();
        }, OnLoadFailed));
        request.Execute();
    }

    void OnLoadFailed(ServiceBehaviour behaviour)
    {
        LoadingService.Hide();
        ErrorDialogueService.ShowServiceError(behaviour, () => LoadingService.Show(StringLookup.Get(-1237746314)));
    }

    void OnCubeAdded(ChunkDamageEntry entry)
    {
        PersistentCubeData cubeData = entry.GetCubeInfo();
        ItemDescriptor itemDescriptor = cubeData.aosa;
        if (itemDescriptor != null && itemDescriptor.isActivable)
        {
            int itemKey = EntityDescriptorFactory.ajeu(itemDescriptor);
            if (!orderedItems.Contains(itemKey))
            {
                if (hasOrderedItems)
                {
                    OrderingView.wyj(itemKey);
                }
                else
                {
                    OrderingView.wyk(itemKey);
                }
            }
            else
                OrderingView.wyl(itemKey, orderedItems);
            orderedItems.uya(itemKey);
            hasOrderedItems = true;
        }
    }

    void OnCubeRemoved(ChunkDamageEntry entry)
    {
        PersistentCubeData cubeData = entry.GetCubeInfo();
        ItemDescriptor itemDescriptor = cubeData.aosa;
        if (itemDescriptor != null && itemDescriptor.isActivable)
        {
            uint count = ItemCountService.xvc(itemDescriptor);
            if (count == 0u)
            {
                int itemKey = EntityDescriptorFactory.ajeu(itemDescriptor);
                orderedItems.uyb(itemKey);
                UpdateHasOrderedItems();
            }
        }
    }

    void OnWeaponOrderChanged(WeaponReorderButton[] buttons)
    {
        orderedItems.Clear();
        for (int i = 0; i < buttons.Length; i++)
        {
            WeaponReorderButton button = buttons[i];
            if (button.buttonState != WeaponReorderButton.dzf.Empty)
            {
                int itemKey = button.itemDescriptorKey;
                orderedItems.uya(itemKey);
            }
        }
        SessionService.smo();
    }

    void OnItemSelected(int itemKey)
    {
        if (itemKey != 0)
        {
            ItemService.__nf16a16910dd5dca91235b320(itemKey);
        }
    }

    void UpdateHasOrderedItems()
    {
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
