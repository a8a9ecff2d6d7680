using Svelto.ServiceLayer;

internal interface coc : IServiceRequest, IAnswerOnComplete<RequestResult>
{
}
