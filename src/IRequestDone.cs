/*
 * A request taking a string and answering AuthResult; served by PhotonAuthRequest.
 */
using Svelto.ServiceLayer;

internal interface IRequestDone : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<AuthResult>
{
}
