// Stand-in for Svelto.ECS's engines root and node database: builds entities, hands their nodes to the accepting engines, answers node queries, registers tickable engines with the ticker; as the legacy entity system context it removes the entities a component implements.
using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.Ticker;
namespace Svelto.ECS
{
	public interface IEngineNodeDB
	{
		bool QueryNode<T>(int ID, out T node) where T : INode;
		T QueryNode<T>(int ID) where T : INode;
		FasterReadOnlyListCast<INode, T> QueryNodes<T>() where T : INode;
	}
	sealed class EngineNodeDB : IEngineNodeDB
	{
		internal readonly Dictionary<Type, Dictionary<int, INode>> nodesByID = new Dictionary<Type, Dictionary<int, INode>>();
		internal readonly Dictionary<Type, FasterList<INode>> nodes = new Dictionary<Type, FasterList<INode>>();
		public bool QueryNode<T>(int ID, out T node) where T : INode
		{
			node = default(T);
			if (!nodesByID.TryGetValue(typeof(T), out var byID) || !byID.TryGetValue(ID, out var found)) return false;
			node = (T)found;
			return true;
		}
		public T QueryNode<T>(int ID) where T : INode
		{
			return (T)nodesByID[typeof(T)][ID];
		}
		public FasterReadOnlyListCast<INode, T> QueryNodes<T>() where T : INode
		{
			if (!nodes.TryGetValue(typeof(T), out var list)) nodes[typeof(T)] = list = new FasterList<INode>();
			return new FasterReadOnlyListCast<INode, T>(list);
		}
	}
	public sealed class EnginesRoot : IEntityFactory, Svelto.ES.Legacy.IEntitySystemContext
	{
		readonly ITicker _ticker;
		readonly EngineNodeDB _nodesDB = new EngineNodeDB();
		readonly Dictionary<Type, List<INodeEngine<INode>>> _enginesByNode = new Dictionary<Type, List<INodeEngine<INode>>>();
		readonly Dictionary<int, List<INode>> _entities = new Dictionary<int, List<INode>>();
		readonly Dictionary<int, object[]> _implementors = new Dictionary<int, object[]>();
		public EnginesRoot(ITicker ticker)
		{
			_ticker = ticker;
		}
		public void AddEngine(IEngine engine)
		{
			if (engine is IQueryableNodeEngine queryable) queryable.nodesDB = _nodesDB;
			if (engine is INodesEngine nodesEngine)
				foreach (Type type in nodesEngine.AcceptedNodes())
				{
					if (!_enginesByNode.TryGetValue(type, out var engines)) _enginesByNode[type] = engines = new List<INodeEngine<INode>>();
					engines.Add(nodesEngine);
				}
			if (engine is ITickableBase tickable) _ticker.Add(tickable);
		}
		public void BuildEntity(int ID, EntityDescriptor descriptor)
		{
			if (!_entities.TryGetValue(ID, out var entityNodes)) _entities[ID] = entityNodes = new List<INode>();
			_implementors[ID] = descriptor.implementors;
			foreach (INodeBuilder builder in descriptor.nodeBuilders)
			{
				INode node = builder.Build(ID, descriptor.implementors);
				Type type = node.GetType();
				entityNodes.Add(node);
				if (!_nodesDB.nodesByID.TryGetValue(type, out var byID)) _nodesDB.nodesByID[type] = byID = new Dictionary<int, INode>();
				byID[ID] = node;
				if (!_nodesDB.nodes.TryGetValue(type, out var list)) _nodesDB.nodes[type] = list = new FasterList<INode>();
				list.Add(node);
				if (_enginesByNode.TryGetValue(type, out var engines))
					foreach (INodeEngine<INode> engine in engines) engine.Add(node);
			}
		}
		// A group entity is built like any entity, its nodes keyed by the group id.
		public void BuildEntityGroup(int groupID, EntityDescriptor descriptor)
		{
			BuildEntity(groupID, descriptor);
		}
		public void RemoveEntity(int ID)
		{
			if (!_entities.TryGetValue(ID, out var entityNodes)) return;
			_entities.Remove(ID);
			_implementors.Remove(ID);
			foreach (INode node in entityNodes)
			{
				Type type = node.GetType();
				_nodesDB.nodesByID[type].Remove(ID);
				_nodesDB.nodes[type].UnorderredRemove(node);
				if (_enginesByNode.TryGetValue(type, out var engines))
					foreach (INodeEngine<INode> engine in engines) engine.Remove(node);
			}
		}
		public void RemoveComponent(Svelto.ES.Legacy.IComponent component)
		{
			foreach (KeyValuePair<int, object[]> entity in new List<KeyValuePair<int, object[]>>(_implementors))
				if (Array.IndexOf(entity.Value, component) >= 0) RemoveEntity(entity.Key);
		}
	}
}
