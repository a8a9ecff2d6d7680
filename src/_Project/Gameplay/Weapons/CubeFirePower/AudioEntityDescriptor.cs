/*
 * Describes an entity built from two node types. The builder array is created once in the static
 * constructor and shared by every instance. Each instance passes its own implementors to the base
 * descriptor.
 */
using Svelto.ECS;

internal sealed class AudioEntityDescriptor : EntityDescriptor
{
    private static readonly INodeBuilder[] nodeBuilders;

    public AudioEntityDescriptor(params object[] implementors) : base(nodeBuilders, implementors)
    {
    }

    static AudioEntityDescriptor()
    {
        nodeBuilders = new INodeBuilder[]
        {
            new NodeBuilder<ack>(),
            new NodeBuilder<anj>()
        };
    }
}
