// Stand-in for Svelto.ECS's nodes and node builders: a builder creates its node and fills its fields from the entity's implementors.
using System.Reflection;
namespace Svelto.ECS
{
	public interface INode { }
	public class NodeWithID : INode
	{
		public int ID { get; internal set; }
	}
	public interface INodeBuilder
	{
		INode Build(int ID, object[] implementors);
	}
	public class NodeBuilder<T> : INodeBuilder where T : INode, new()
	{
		public INode Build(int ID, object[] implementors)
		{
			T node = new T();
			if (node is NodeWithID withID) withID.ID = ID;
			foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
				if (field.DeclaringType != typeof(NodeWithID))
					foreach (object implementor in implementors ?? new object[0])
						if (field.FieldType.IsInstanceOfType(implementor)) { field.SetValue(node, implementor); break; }
			return node;
		}
	}
}
