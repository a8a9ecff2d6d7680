// Stand-in for Svelto.ECS's engine interfaces: engines name the node types they accept and are given those nodes as entities are built and removed.
using System;
namespace Svelto.ECS
{
	public interface IEngine { }
	public interface INodeEngine<in T> : IEngine where T : INode
	{
		void Add(T node);
		void Remove(T node);
	}
	public interface INodesEngine : INodeEngine<INode>
	{
		Type[] AcceptedNodes();
	}
	public interface IQueryableNodeEngine : IEngine
	{
		IEngineNodeDB nodesDB { set; }
	}
	public abstract class SingleNodeEngine<T> : INodesEngine where T : class, INode
	{
		Type[] INodesEngine.AcceptedNodes() { return new[] { typeof(T) }; }
		void INodeEngine<INode>.Add(INode node) { Add((T)node); }
		void INodeEngine<INode>.Remove(INode node) { Remove((T)node); }
		protected abstract void Add(T node);
		protected abstract void Remove(T node);
	}
}
