// Stand-in for Svelto.ECS's entity descriptors and entity factory: a descriptor pairs node builders with the implementors an entity is built from.
namespace Svelto.ECS
{
	public class EntityDescriptor
	{
		internal readonly INodeBuilder[] nodeBuilders;
		internal readonly object[] implementors;
		protected EntityDescriptor(INodeBuilder[] nodeBuilders, object[] implementors)
		{
			this.nodeBuilders = nodeBuilders;
			this.implementors = implementors;
		}
	}
	public interface IEntityDescriptorHolder
	{
		EntityDescriptor BuildDescriptorType(object[] extraImplementors);
	}
	public interface IEntityFactory
	{
		void BuildEntity(int ID, EntityDescriptor descriptor);
		void BuildEntityGroup(int groupID, EntityDescriptor descriptor);
	}
}
