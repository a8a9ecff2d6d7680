/*
 * A service request answering with weapon stats keyed by int.
 */
using System.Collections.Generic;
using Svelto.ServiceLayer;

internal interface IStatsRequest : IServiceRequest, IAnswerOnComplete<IDictionary<int, WeaponStatsData>>
{
}
