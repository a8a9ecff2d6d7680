/*
 * A service request that is given a byte array and answers with a byte array on completion.
 */
using Svelto.ServiceLayer;

internal interface ISaveFileRequest : IServiceRequest, IServiceRequest<byte[]>, IAnswerOnComplete<byte[]>
{
}
