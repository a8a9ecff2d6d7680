// Stand-in for Fabric's EventManager: records every posted event and parameter, and keeps the set of playing events (PlaySound starts one, StopSound ends it).
using System.Collections.Generic;
using UnityEngine;

namespace Fabric
{
	public enum EventAction { PlaySound, StopSound }

	public class EventManager : MonoBehaviour
	{
		static EventManager _instance;
		// Host side: what was posted, in order; the parameters last set; the events playing (the host ends one when its sound would finish).
		public readonly List<(string name, EventAction action, object parameter, GameObject gameObject)> Posted = new List<(string, EventAction, object, GameObject)>();
		public readonly Dictionary<(string name, string parameter, GameObject gameObject), float> Parameters = new Dictionary<(string, string, GameObject), float>();
		public readonly HashSet<(string name, GameObject gameObject)> Playing = new HashSet<(string, GameObject)>();
		public static EventManager Instance
		{
			get
			{
				if (_instance == null) _instance = FindObjectOfType<EventManager>() ?? new GameObject("EventManager").AddComponent<EventManager>();
				return _instance;
			}
		}
		public void PostEvent(string eventName, EventAction eventAction = EventAction.PlaySound, object parameter = null, GameObject parentGameObject = null)
		{
			Posted.Add((eventName, eventAction, parameter, parentGameObject));
			if (eventAction == EventAction.PlaySound) Playing.Add((eventName, parentGameObject));
			else Playing.RemoveWhere(p => p.name == eventName && (parentGameObject == null || p.gameObject == parentGameObject));
		}
		public void PostEvent(string eventName, EventAction eventAction, GameObject parentGameObject) { PostEvent(eventName, eventAction, null, parentGameObject); }
		public void SetParameter(string eventName, string parameterName, float value, GameObject parentGameObject) { Parameters[(eventName, parameterName, parentGameObject)] = value; }
		public bool IsEventActive(string eventName, GameObject parentGameObject)
		{
			foreach (var p in Playing) if (p.name == eventName && (parentGameObject == null || p.gameObject == parentGameObject)) return true;
			return false;
		}
	}
}
