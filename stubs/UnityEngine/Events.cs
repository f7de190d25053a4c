// Stand-in for the Unity engine's events (UnityEngine.Events, UnityEngine.EventSystems) and the
// editor's UnityEventTools, with which the host wires the listeners that a scene's inspector holds.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public abstract class UnityEventBase
	{
		internal readonly List<UnityAction> persistent = new List<UnityAction>();
		/// <summary>The listeners set in the inspector; runtime ones don't count.</summary>
		public int GetPersistentEventCount() { return persistent.Count; }
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void Invoke()
		{
			foreach (UnityAction a in persistent.ToArray()) a();
			foreach (UnityAction a in listeners.ToArray()) a();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public class EventTrigger : MonoBehaviour
	{
		public virtual void OnPointerClick(PointerEventData eventData) { }
	}
}

namespace UnityEditor.Events
{
	public static class UnityEventTools
	{
		public static void AddPersistentListener(UnityEngine.Events.UnityEvent unityEvent, UnityEngine.Events.UnityAction call)
		{
			unityEvent.persistent.Add(call);
		}
	}
}
