/*
 * A service request answered with a bool and given a CrateNameRequest, which carries one crate id.
 */
using Svelto.ServiceLayer;

internal interface CrateSaveService : IServiceRequest, IAnswerOnComplete<bool>, IServiceRequest<CrateNameRequest>
{
}

internal sealed class CrateNameRequest
{
	public readonly string CrateId;

	public CrateNameRequest(string crateId)
	{
		CrateId = crateId;
	}
}
