using Svelto.IoC;
using Svelto.ServiceLayer;

// Buys robots of the community shop: the server takes the price and grants the robot, then the inventory is reloaded.
internal class TransactionService
{
	[Inject] internal IServiceRequestFactory RequestFactory { private get; set; }
	[Inject] internal InventoryService Inventory { private get; set; }

	public void StartTransaction(TransactionRequest transaction)
	{
		IRobotPurchaseRequest request = RequestFactory.Create<IRobotPurchaseRequest, TransactionRequest>(transaction);
		// On success the inventory is reloaded so the bought robot shows. A failure shows the
		// service error dialog and leaves the inventory as it was.
		request.SetAnswer(new ServiceAnswer(delegate { Inventory.Refresh(null); }, ErrorDialogueService.ShowServiceError));
		request.Execute();
	}
}
