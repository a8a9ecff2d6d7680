using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

// Loads the weapon order of a garage slot: op 98 with the slot, the item keys in parameter 60.
internal sealed class aze : ServiceQueryBase<dtf>, IServiceRequest<uint?>
{
	private uint? _slot;

	public aze() : base("strWebServicesError", "strUnableLoadWeaponOrder", 0)
	{
	}

	public void Inject(uint? slot)
	{
		_slot = slot;
	}

	protected override byte GetOperationCode()
	{
		return 98;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest { Parameters = new Dictionary<byte, object> { { 54, _slot } } };
	}

	protected override dtf ParseResponse(OperationResponse response)
	{
		return new dtf(Convert.ToUInt32(_slot), new bhe((int[])response.Parameters[60]));
	}
}

// Saves the weapon order of a garage slot: op 99 with the slot and the item keys.
internal sealed class SaveWeaponOrderRequest : PhotonRequestBase, IServiceRequest<dtf>
{
	private dtf _order;

	public SaveWeaponOrderRequest() : base("strWebServicesError", "strUnableSaveWeaponOrder", 0)
	{
	}

	public void Inject(dtf order)
	{
		_order = order;
	}

	protected override byte GetOperationCode()
	{
		return 99;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest { Parameters = new Dictionary<byte, object> { { 54, _order.slot }, { 60, _order.amfs._order.ToArray() } } };
	}
}

// The weapon order of a garage slot.
internal sealed class dtf
{
	public readonly uint slot;
	public readonly bhe amfs;

	public dtf(uint slot, bhe order)
	{
		this.slot = slot;
		amfs = order;
	}
}
