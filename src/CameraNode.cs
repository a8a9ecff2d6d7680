/*
 * A node type for camera entities that adds nothing to NodeWithID.
 */
using Svelto.ECS;

internal sealed class CameraNode : NodeWithID
{
}
