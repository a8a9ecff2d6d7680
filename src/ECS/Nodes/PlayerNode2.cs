using Svelto.ECS;

internal sealed class PlayerNode2 : NodeWithID
{
}
