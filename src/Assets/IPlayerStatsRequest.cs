/*
 * A request answering with a CounterSet; it takes no injected parameter.
 */
using Svelto.ServiceLayer;

internal interface IPlayerStatsRequest : IServiceRequest, IAnswerOnComplete<CounterSet>
{
}
