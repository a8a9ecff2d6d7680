/*
 * Node derived from NodeWithID that pairs a network component with a float property.
 */
using Svelto.ECS;

sealed class ItemStateNode : NodeWithID
{
    public NetworkComponent statusComponent;
    public IFloatProperty   manaComponent;
}
