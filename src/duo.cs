/*
 * Entity node carrying no members besides those inherited from NodeWithID.
 */
using Svelto.ECS;

internal sealed class duo : NodeWithID
{
}
