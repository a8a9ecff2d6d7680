/*
 * A request taking ProfileData2 that declares no answer type; served by UploadLoadoutRequest.
 */
using Svelto.ServiceLayer;

internal interface IUploadLoadoutRequest : IServiceRequest, IServiceRequest<ProfileData2>
{
}
