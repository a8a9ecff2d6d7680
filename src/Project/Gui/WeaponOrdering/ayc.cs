using Svelto.IoC;
using Svelto.ServiceLayer;

// Saves the weapon order of the garage slot being shown.
internal sealed class ayc
{
	[Inject]
	internal IServiceRequestFactory RequestFactory { private get; set; }

	[Inject]
	internal dpb Garage { private get; set; }

	[Inject]
	internal WeaponOrderingController WeaponOrder { private get; set; }

	public void smo()
	{
		RequestFactory.Create<SaveWeaponOrderRequest, dtf>(new dtf(Garage.currentSlot, WeaponOrder.GetOrderedItems())).SetAnswer(new ServiceAnswer(ErrorDialogueService.ShowServiceError)).Execute();
	}
}
