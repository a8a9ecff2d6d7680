/*
 * Declares an entity made of two nodes, a HealthNode2 and a ks, built by one shared builder array
 * and handed to the base class with the implementors given.
 */
using Svelto.ECS;

sealed class WeaponEntityDescriptor : EntityDescriptor
{
    static readonly INodeBuilder[] _Builders = {
                                                       new NodeBuilder<HealthNode2>(),
                                                       new NodeBuilder<ks>()
                                               };

    public WeaponEntityDescriptor(object[] implementors) : base(_Builders, implementors)
    {
    }
}
