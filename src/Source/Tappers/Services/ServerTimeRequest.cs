using System;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface ServerTimeRequest : IServiceRequest, IAnswerOnComplete<DateTime>, ITask
{
}
