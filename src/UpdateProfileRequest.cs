/*
 * Sends a slot save. Inject stores the slot id, version and hash, and CreateOperationRequest packs
 * them under keys 54, 55 and 45 of operation 45, so Inject must run first.
 */
using System;
using Network.Services;
using ExitGames.Client.Photon;

internal sealed class UpdateProfileRequest : PhotonRequestBase, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete, Svelto.ServiceLayer.IServiceRequest<SaveData>, SaveRequest
{
	private SaveData saveData;

	public UpdateProfileRequest() : base(StringLookup.Get(-1237719679), StringLookup.Get(-1237797432), 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 45;
	}

	public void Inject(SaveData data)
	{
		saveData = data;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		OperationRequest operationRequest = new OperationRequest();
		operationRequest.Parameters = new System.Collections.Generic.Dictionary<byte, object>();
		operationRequest.Parameters[54] = saveData.SlotId.ToString();
		// Convert.ToInt32 throws an OverflowException for versions above int.MaxValue, whereas the
		// hash on the next line is reinterpreted bit for bit; for example, hash 4294967295 is sent
		// as -1.
		operationRequest.Parameters[55] = Convert.ToInt32(saveData.Version);
		operationRequest.Parameters[45] = unchecked((int)saveData.Hash);
		operationRequest.OperationCode = GetOperationCode();
		return operationRequest;
	}
}
