/*
 * A service request answered with PlayerDataDependency values keyed by string.
 */
using System.Collections.Generic;
using Svelto.ServiceLayer;

internal interface IPlayerDataRequest : IServiceRequest, IAnswerOnComplete<Dictionary<string, PlayerDataDependency>>
{
}
