using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

// Opens (uses up) a crate on the server: op 80 with the crate's id; the crate leaves the cached crate list.
internal sealed class ConsumeCrateRequest : MaintenanceAwareRequest<bool>, IServiceRequest, IAnswerOnComplete<bool>, CrateSaveService
{
	private CrateNameRequest _crate;

	public ConsumeCrateRequest() : base(StringLookup.Get(-1237742382), "strUnableOpenCrate", 0)
	{
	}

	public void Inject(CrateNameRequest crate)
	{
		_crate = crate;
	}

	protected override byte GetOperationCode()
	{
		return 80;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		// Parameter 84 carries the crate id.
		return new OperationRequest { Parameters = new Dictionary<byte, object> { { 84, _crate.CrateId } } };
	}

	protected override bool ParseResponse(OperationResponse response)
	{
		// The cache may not be loaded yet; then there is nothing to remove.
		if (FriendListState.CachedCrates != null)
			FriendListState.CachedCrates.RemoveAll(crate => crate._uniqueID == _crate.CrateId);
		return true;
	}
}
