using System;
using Svelto.IoC;
using Svelto.ServiceLayer;

// The player's inventory: Refresh drops the cached one and loads it again from the server.
internal class InventoryService
{
	[Inject] internal IServiceRequestFactory RequestFactory { private get; set; }

	public void Refresh(Action onRefreshed)
	{
		FriendListState.CachedInventory = null;
		IInventoryRequest request = RequestFactory.Create<IInventoryRequest>();
		request.SetAnswer(new ServiceAnswer<InventoryData>(delegate(InventoryData inventory)
		{
			if (onRefreshed != null)
				onRefreshed();
		}));
		((IServiceRequest)request).Execute();
	}
}
