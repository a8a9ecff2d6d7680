using Svelto.ECS;

internal sealed class ProgressNode : NodeWithID
{
}
