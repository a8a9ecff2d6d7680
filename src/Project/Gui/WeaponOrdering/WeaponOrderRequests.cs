using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

// Loads the weapon order of a garage slot: op 98 with the slot, the item keys in parameter 60.
internal sealed class LoadWeaponOrderRequest : ServiceQueryBase<SlotWeaponOrder>, IServiceRequest<uint?>
{
	private uint? _slot;

	/// <summary>
	/// Inject must set the slot before the request runs.
	/// </summary>
	public LoadWeaponOrderRequest() : base("strWebServicesError", "strUnableLoadWeaponOrder", 0)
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
		// The slot goes as parameter 54.
		return new OperationRequest { Parameters = new Dictionary<byte, object> { { 54, _slot } } };
	}

	protected override SlotWeaponOrder ParseResponse(OperationResponse response)
	{
		// Convert.ToUInt32 turns a null slot into 0. Parameter 60 must hold an int array.
		return new SlotWeaponOrder(Convert.ToUInt32(_slot), new WeaponOrder((int[])response.Parameters[60]));
	}
}

// Saves the weapon order of a garage slot: op 99 with the slot and the item keys.
internal sealed class SaveWeaponOrderRequest : PhotonRequestBase, IServiceRequest<SlotWeaponOrder>
{
	private SlotWeaponOrder _order;

	public SaveWeaponOrderRequest() : base("strWebServicesError", "strUnableSaveWeaponOrder", 0)
	{
	}

	/// <summary>
	/// Inject must set the order before the request runs.
	/// </summary>
	public void Inject(SlotWeaponOrder order)
	{
		_order = order;
	}

	protected override byte GetOperationCode()
	{
		return 99;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		// The keys go as a fresh int array, the same type the load request reads back from
		// parameter 60.
		return new OperationRequest { Parameters = new Dictionary<byte, object> { { 54, _order.slot }, { 60, _order.order._order.ToArray() } } };
	}
}

// The weapon order of a garage slot.
internal sealed class SlotWeaponOrder
{
	public readonly uint slot;
	public readonly WeaponOrder order;

	public SlotWeaponOrder(uint slot, WeaponOrder order)
	{
		this.slot = slot;
		this.order = order;
	}
}
