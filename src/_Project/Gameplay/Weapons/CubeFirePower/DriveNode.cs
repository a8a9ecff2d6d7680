/*
 * A Svelto ECS node that declares nothing beyond NodeWithID.
 */
using Svelto.ECS;

internal sealed class DriveNode : NodeWithID
{
}
