/*
 * A service request factory type that adds no members.
 */
using Svelto.ServiceLayer;

internal interface IPlayerDataRequestFactory : IServiceRequestFactory
{
}
