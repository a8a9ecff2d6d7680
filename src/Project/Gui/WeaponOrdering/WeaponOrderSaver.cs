/*
 * Pairs the garage's current slot with the controller's ordered items and sends them as one save
 * request, answered by ErrorDialogueService.ShowServiceError.
 */
using Svelto.IoC;
using Svelto.ServiceLayer;

// Saves the weapon order of the garage slot being shown.
internal sealed class WeaponOrderSaver
{
	[Inject]
	internal IServiceRequestFactory RequestFactory { private get; set; }

	[Inject]
	internal MachineLoadEvents Garage { private get; set; }

	[Inject]
	internal WeaponOrderingController OrderingController { private get; set; }

	public void SaveOrder()
	{
		// Slot and order are read when SaveOrder runs.
		RequestFactory.Create<SaveWeaponOrderRequest, SlotWeaponOrder>(new SlotWeaponOrder(Garage.currentSlot, OrderingController.GetOrderedItems())).SetAnswer(new ServiceAnswer(ErrorDialogueService.ShowServiceError)).Execute();
	}
}
