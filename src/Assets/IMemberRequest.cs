/*
 * A request injected with a string, answering with an array of clan members.
 */
using Svelto.ServiceLayer;

internal interface IMemberRequest : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<ClanMember[]>
{
}
