using Svelto.ECS;

internal sealed class CooldownNode : NodeWithID
{
}
