using Svelto.ServiceLayer;

internal interface cwo : IServiceRequest, IServiceRequest<ProfileData2>
{
}
