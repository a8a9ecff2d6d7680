/*
 * Entity descriptor that passes its implementors on with an empty node-builder list.
 */
using Svelto.ECS;

internal sealed class WheelCreatorDescriptor : EntityDescriptor
{
	public WheelCreatorDescriptor(object[] implementors) : base(new INodeBuilder[0], implementors)
	{
	}
}
