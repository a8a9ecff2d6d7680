using System;
using Svelto.IoC;
using Svelto.ServiceLayer;

// The player's inventory: Refresh drops the cached one and loads it again from the server (a failure shows the service
// error dialog, whose Retry asks again); the item selected in it.
internal class InventoryService
{
	[Inject] internal IServiceRequestFactory RequestFactory { private get; set; }

	internal ItemDescriptor selectedItem;

	public void SelectItem(ItemDescriptor item)
	{
		selectedItem = item;
	}

	public void Refresh(Action onRefreshed)
	{
		// Cleared first, so CubeInventory reads 0 for every cube until the reloaded inventory is
		// cached.
		FriendListState.CachedInventory = null;
		IInventoryRequest request = RequestFactory.Create<IInventoryRequest>();
		request.SetAnswer(new ServiceAnswer<InventoryData>(delegate(InventoryData inventory)
		{
			// onRefreshed may be null; the inventory is then just reloaded.
			if (onRefreshed != null)
				onRefreshed();
		}, ErrorDialogueService.ShowServiceError));
		((IServiceRequest)request).Execute();
	}

	// Confirmed rewards stop the inventory's new-items notification; who asked is told.
	public void StopShowingNotification(Action onStopped)
	{
		// Nothing shown sets this back to false.
		NotificationStopped = true;
		if (onStopped != null)
			onStopped();
	}

	public bool NotificationStopped;
}
