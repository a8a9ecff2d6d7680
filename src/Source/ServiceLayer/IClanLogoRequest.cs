/*
 * A service request given clans by key, answering with their logo atlas.
 */
using System.Collections.Generic;
using SocialServiceLayer;
using Svelto.ServiceLayer;

internal interface IClanLogoRequest : IServiceRequest, IServiceRequest<IDictionary<string, ClanInfo>>, IAnswerOnComplete<ClanLogoAtlas>
{
}
