using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

// The hash the server keeps of the robot in a garage slot: op 89 with the slot and its size, the hash in parameter 45.
internal sealed class SlotRequest2 : MaintenanceAwareRequest<uint>, IServiceRequest<SlotRequestData>
{
	private SlotRequestData _slot;

	public SlotRequest2() : base(StringLookup.Get(-1237742382), StringLookup.Get(-1237759646), 0)
	{
	}

	public void Inject(SlotRequestData slot)
	{
		_slot = slot;
	}

	protected override byte GetOperationCode()
	{
		return 89;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest { Parameters = new Dictionary<byte, object> { { 54, _slot.SlotId.ToString() }, { 56, _slot.Size } } };
	}

	protected override uint ParseResponse(OperationResponse response)
	{
		return Convert.ToUInt32(response.Parameters[45]);
	}
}

internal sealed class SlotRequestData
{
	public UniqueSlotIdentifier SlotId;
	public uint Size;
}
