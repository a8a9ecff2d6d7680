using Svelto.ECS;

internal sealed class VehicleNode2 : NodeWithID
{
}
