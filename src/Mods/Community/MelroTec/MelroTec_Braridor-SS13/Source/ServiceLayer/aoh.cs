using System.Collections.Generic;
using SocialServiceLayer;
using Svelto.ServiceLayer;

internal interface aoh : IServiceRequest, IServiceRequest<IDictionary<string, ClanInfo>>, IAnswerOnComplete<cac>
{
}
