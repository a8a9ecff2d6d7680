using Svelto.ECS;

internal sealed class PlayerTargetNode : NodeWithID
{
}
