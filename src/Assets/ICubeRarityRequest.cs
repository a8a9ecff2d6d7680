/*
 * The request for the rarity table that CubeCatalog loads, keyed by cube type id.
 */
using Svelto.DataStructures;
using Svelto.ServiceLayer;

internal interface ICubeRarityRequest : IServiceRequest, IAnswerOnComplete<ReadOnlyDictionary<uint, CubeRarityData>>
{
}
