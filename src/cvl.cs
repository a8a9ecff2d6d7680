/*
 * Entity node with no fields; it only inherits from NodeWithID.
 */
using Svelto.ECS;

internal sealed class cvl : NodeWithID
{
}
