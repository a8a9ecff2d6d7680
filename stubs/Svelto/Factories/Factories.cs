// Stand-in for Svelto.Factories: builds GameObjects from prefabs (registered by name, or from Resources) and injects their MonoBehaviours.
using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

namespace Svelto.Factories
{
	public interface IGameObjectFactory
	{
		GameObject Build(string prefabName);
		GameObject Build(GameObject prefab);
	}
	public interface IMonoBehaviourFactory { }
	public sealed class GameObjectFactory : IGameObjectFactory
	{
		readonly IContainer _container;
		readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
		public GameObjectFactory(IContainer container) { _container = container; }
		public void RegisterPrefab(GameObject prefab, string prefabName) { _prefabs[prefabName] = prefab; }
		public GameObject Build(string prefabName)
		{
			GameObject prefab;
			if (!_prefabs.TryGetValue(prefabName, out prefab)) prefab = Resources.Load(prefabName) as GameObject;
			if (prefab == null) throw new KeyNotFoundException("Svelto.Factories: no prefab named " + prefabName);
			return Build(prefab);
		}
		public GameObject Build(GameObject prefab)
		{
			GameObject go = Object.Instantiate(prefab);
			foreach (MonoBehaviour behaviour in go.GetComponentsInChildren<MonoBehaviour>(true)) _container.Inject(behaviour);
			return go;
		}
	}
	public sealed class MonoBehaviourFactory : IMonoBehaviourFactory { }
}
