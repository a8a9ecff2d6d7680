using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.DataStructures;
using Svelto.ServiceLayer;

internal enum ShopItemType
{
	Premium,
	PremiumForLife,
	Crate,
	Cube
}

// A confirmed purchase: what was bought and what it gave (premium time, the crate total, new cube totals, cubes awarded).
internal sealed class PurchaseRequestData
{
	public ShopItemType ShopItemType;
	public TimeSpan premiumPurchaseResponse;
	public int totalCrates;
	public Dictionary<uint, uint> newCubeTotals;
	public Dictionary<string, object> cubesAwarded;
}

// Asks the web services to confirm the player's pending purchases; the answer lists those confirmed.
internal sealed class PurchaseRequest : CompletableTask<FasterList<PurchaseRequestData>>, IServiceRequest, IAnswerOnComplete<FasterList<PurchaseRequestData>>
{
	public PurchaseRequest() : base("strRobocloudError", "strUnableConfirmPurchase", 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 192;
	}

	protected override FasterList<PurchaseRequestData> ParseResponse(OperationResponse response)
	{
		FasterList<PurchaseRequestData> purchases = new FasterList<PurchaseRequestData>();
		foreach (Hashtable purchase in (Hashtable[])response.Parameters[1])
			purchases.Add(new PurchaseRequestData
			{
				ShopItemType = (ShopItemType)purchase["type"],
				premiumPurchaseResponse = TimeSpan.FromSeconds(Convert.ToDouble(purchase["premiumSeconds"])),
				totalCrates = Convert.ToInt32(purchase["crates"]),
				newCubeTotals = (Dictionary<uint, uint>)purchase["cubeTotals"],
				cubesAwarded = (Dictionary<string, object>)purchase["cubesAwarded"]
			});
		return purchases;
	}
}
