/*
 * Sends operation 38 with no parameters and turns the reply into a SlotResponse holding the slot
 * id, name and a two-part identifier. It also registers a blank SlotState for that id in
 * FriendListState.SlotStates, replacing any state already stored under the same id.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.DataStructures;
using Svelto.ServiceLayer;

internal sealed class SlotRequest : MaintenanceAwareRequest<SlotResponse>, IServiceRequest, IAnswerOnComplete<SlotResponse>, ISlotRequest
{
    public SlotRequest() : base(StringLookup.Get(-1237742382), StringLookup.Get(-1237759646), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 38;
    }

    protected override OperationRequest CreateOperationRequest()
    {
        return new OperationRequest
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = GetOperationCode()
        };
    }

    protected override SlotResponse ParseResponse(OperationResponse response)
    {
        // The id is converted with Convert.ToInt32 and then cast to uint, so a reply of 7 gives
        // slot 7.
        uint slotId = (uint)Convert.ToInt32(response.Parameters[45]);

        SlotResponse slotResponse = new SlotResponse();
        slotResponse.SlotId = slotId;
        slotResponse.Name = (string)response.Parameters[42];

        string firstPart = (string)response.Parameters[40];
        string secondPart = (string)response.Parameters[41];
        // Both halves arrive as strings and are parsed as unsigned integers, throwing on text that
        // isn't a number in range.
        slotResponse.Identifier = new UniqueSlotIdentifier(Convert.ToUInt32(firstPart), Convert.ToUInt32(secondPart));

        SlotState slotState = new SlotState();
        slotState.Name = slotResponse.Name;
        slotState.Model = new MachineModel();
        slotState.Identifier = slotResponse.Identifier;
        // The new state starts empty: a fresh model, no weapon order entries and no movement
        // categories.
        slotState.WeaponOrder = new WeaponOrderList(new int[0]);
        slotState.MovementCategories = new FasterList<MovementCategory>();

        FriendListState.SlotStates[slotId] = slotState;

        return slotResponse;
    }
}
