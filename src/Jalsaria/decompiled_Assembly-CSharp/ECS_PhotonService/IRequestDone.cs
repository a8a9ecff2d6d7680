using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface IRequestDone : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<AuthResult>, ITask
{
}
