using Svelto.ServiceLayer;

internal interface drk : IServiceRequest, IServiceRequest<uint>, IAnswerOnComplete<uint>
{
}
