/*
 * A request answering a string-keyed dictionary of objects, served by ConfigRequest.
 */
using System.Collections.Generic;
using Svelto.ServiceLayer;

namespace LobbyServiceLayer
{
	internal interface IConfigRequest : IServiceRequest, IAnswerOnComplete<Dictionary<string, object>>
	{
	}
}
