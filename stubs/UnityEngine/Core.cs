// Stand-in for the Unity engine (UnityEngine): objects, components, transforms, behaviours and
// their frame loop on a simulated clock, written from what the game's scripts call. Engine is
// the host's handle on it: the build order of the scenes, running frames, a key press.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be cloned in this stub: passing a component throws an invalid
			// cast. Unity instead clones that component's whole object and returns the copy's
			// component.
			return (T)(Object)Engine.Clone((GameObject)(Object)original, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T clone = Instantiate(original);
			((GameObject)(Object)clone).transform.position = position;
			return clone;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? ((Component)target).gameObject;
			// This stub marks the root of whatever object is passed, so a child keeps its whole
			// hierarchy. Unity's DontDestroyOnLoad works only on root objects and warns for
			// children.
			g.transform.root.gameObject.keep = true;
		}

		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new RectTransform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(transform, value);
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null) Engine.Created(m);
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws. GameObject.Find
		/// above also matches plain names only, not Unity's slash-separated paths.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		/// <summary>Calls the method, private ones included, on every behaviour of the object.</summary>
		public void SendMessage(string methodName, object value)
		{
			// A method name that no behaviour declares is ignored silently here. Unity's
			// SendMessage without options logs an error when there is no receiver.
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(m, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	/// <summary>Awake, OnEnable, Start, Update and OnDisable are called by the frame loop, private ones included.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Timed(this, methodName, Engine.now + time)); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Every transform is a RectTransform. World position is the parent's plus the local one.</summary>
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		public Vector3 position
		{
			// Only parent positions are added here. Unity's world position also applies the
			// parents' rotation and scale.
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}
		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Keeps the world position.</summary>
		public void SetParent(Transform p)
		{
			Vector3 world = position;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			position = world;
		}

		public void SetAsLastSibling()
		{
			if (parentT == null) return;
			parentT.children.Remove(this);
			parentT.children.Add(this);
		}

		public void Rotate(Vector3 eulers) { localEulerAngles += eulers; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
		/// <summary>
		/// The pivot is fixed at the centre in this stub, whereas Unity offsets the rect by the
		/// RectTransform's pivot.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool stopped;
		internal int resumeFrame;
		internal double resumeAt;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public static class Time
	{
		public static float time { get { return (float)Engine.now; } }
		public static float deltaTime { get { return Engine.deltaTime; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

	public static class Application
	{
		/// <summary>Set by Quit, so that the host can end.</summary>
		public static bool quitRequested { get; internal set; }
		/// <summary>
		/// This is always Android here, whereas Unity reports the platform it actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static void Quit() { quitRequested = true; }
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
	}

	/// <summary>Kept in memory.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		/// <summary>Set by the host, in screen units.</summary>
		public static Vector3 mousePosition { get; set; }
		/// <summary>True during the frame after the host's Engine.PressKey.</summary>
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
	}

	/// <summary>The host's side of the engine: scenes in build order, frames on a simulated clock.</summary>
	public static class Engine
	{
		internal sealed class Timed
		{
			internal readonly MonoBehaviour owner; internal readonly string method; internal readonly double due;
			internal Timed(MonoBehaviour owner, string method, double due) { this.owner = owner; this.method = method; this.due = due; }
		}

		/// <summary>
		/// Every frame is exactly this long in this stub, whereas Unity's deltaTime is the measured
		/// duration of the last frame.
		/// </summary>
		public const float deltaTime = 0.02f;
		/// <summary>The scenes' names in build order.</summary>
		public static string[] SceneNames = new string[0];
		public static int frameCount { get; private set; }
		internal static double now;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Timed> invokes = new List<Timed>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static List<Action> nextFrame = new List<Action>();
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		internal static int pendingScene = -1;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToArray(); }

		/// <summary>Presses the key for the next frame.</summary>
		public static void PressKey(KeyCode key) { keysPressed.Add(key); }

		/// <summary>Runs frames until the given seconds have passed on the clock.</summary>
		public static void Run(float seconds)
		{
			double end = now + seconds - 1e-6;
			while (now < end) Frame();
		}

		/// <summary>One frame: new behaviours wake and start, Update runs, due Invokes and
		/// coroutine steps run, then scene loads and destroys take effect.</summary>
		public static void Frame()
		{
			frameCount++;
			now = frameCount * (double)deltaTime;
			keysDown = keysPressed;
			keysPressed = new HashSet<KeyCode>();
			List<Action> actions = nextFrame;
			nextFrame = new List<Action>();
			behaviours.RemoveAll(b => b.destroyed);
			MonoBehaviour[] all = behaviours.ToArray();
			foreach (MonoBehaviour m in all)
				if (!m.awoken && m.gameObject.activeInHierarchy)
				{
					// Awake and OnEnable wait for the next Frame here. Unity calls them inside
					// AddComponent, Instantiate or SetActive(true) as soon as the object is
					// active.
					m.awoken = true;
					Call(m, "Awake", null);
					if (m.enabled) Call(m, "OnEnable", null);
				}
			foreach (MonoBehaviour m in all)
				if (m.awoken && !m.started && Runs(m)) { m.started = true; Call(m, "Start", null); }
			foreach (MonoBehaviour m in all)
				if (m.started && Runs(m)) Call(m, "Update", null);
			foreach (Action a in actions) a();
			foreach (Timed t in invokes.Where(t => t.due <= now + 1e-6).OrderBy(t => t.due).ToArray())
			{
				invokes.Remove(t);
				if (!t.owner.destroyed) Call(t.owner, t.method, null);
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.stopped || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
				else if (frameCount >= c.resumeFrame && now + 1e-6 >= c.resumeAt) Step(c);
			}
			foreach (AsyncOperation op in loading.ToArray())
			{
				if (op.progress >= 0.9f && op.allowSceneActivation)
				{
					loading.Remove(op);
					op.progress = 1f;
					op.isDone = true;
					pendingScene = op.sceneIndex;
				}
				else op.progress = op.progress < 0.5f ? 0.5f : 0.9f;
			}
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				foreach (GameObject g in Live()) if (g.transform.parent == null && !g.keep) DestroyNow(g);
				SceneManager.Loaded(new Scene(SceneNames[index], index));
			}
			Object[] doomed = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in doomed) DestroyNow(o);
		}

		/// <summary>Destroys every object and clears the clock, the preferences and the scenes.</summary>
		public static void Reset()
		{
			foreach (GameObject g in Live()) if (g.transform.parent == null) DestroyNow(g);
			objects.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear();
			nextFrame.Clear(); loading.Clear(); keysDown.Clear(); keysPressed.Clear();
			pendingScene = -1; frameCount = 0; now = 0;
			SceneNames = new string[0];
			SceneManager.Clear();
			PlayerPrefs.DeleteAll();
			Input.mousePosition = Vector3.zero;
			Application.quitRequested = false;
		}

		static bool Runs(MonoBehaviour m) { return m.enabled && m.gameObject.activeInHierarchy; }

		internal static void NextFrame(Action action) { nextFrame.Add(action); }

		internal static void Created(MonoBehaviour m)
		{
			m.awoken = m.started = false;
			behaviours.Add(m);
			// Unity's serializer: strings, arrays and events of a script are never null.
			for (Type t = m.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(m) != null) continue;
					if (f.FieldType == typeof(string)) f.SetValue(m, "");
					else if (f.FieldType.IsArray) f.SetValue(m, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType)) f.SetValue(m, Activator.CreateInstance(f.FieldType));
				}
		}

		/// <summary>Calls a method by name, private ones included, with no argument or one.</summary>
		internal static void Call(object target, string name, object arg)
		{
			string key = target.GetType().FullName + "." + name;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = target.GetType(); t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = method;
			}
			if (method == null) return;
			try { method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (!c.routine.MoveNext()) { c.stopped = true; return; }
			// Only WaitForSeconds delays a coroutine here. Any other yielded value, a nested
			// Coroutine included, resumes on the next frame, whereas Unity waits for a yielded
			// coroutine to finish.
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeFrame = frameCount + 1;
			c.resumeAt = wait == null ? 0 : now + wait.seconds;
		}

		internal static void ActiveChanged(Transform t, bool on)
		{
			foreach (Component c in t.gameObject.components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && m.awoken && m.enabled) Call(m, on ? "OnEnable" : "OnDisable", null);
			}
			foreach (Transform child in t.children.ToArray()) if (child.gameObject.activeSelf) ActiveChanged(child, on);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g == null)
			{
				Component c = (Component)o;
				Disable(c);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in g.components) { Disable(c); c.destroyed = true; }
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			g.destroyed = true;
			objects.Remove(g);
		}

		static void Disable(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null && m.awoken && Runs(m)) Call(m, "OnDisable", null);
		}

		/// <summary>Clones the object with its children and its components' field values.</summary>
		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject g = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag, active = original.active };
			RectTransform from = (RectTransform)original.transform, to = (RectTransform)g.transform;
			to.SetParent(parent);
			to.localPosition = parent == null ? from.position : from.localPosition;
			to.localScale = from.localScale;
			to.localEulerAngles = from.localEulerAngles;
			to.sizeDelta = from.sizeDelta;
			foreach (Component c in original.components)
				if (!(c is Transform)) g.Attach(c.Copy());
			foreach (Transform child in from.children) Clone(child.gameObject, to);
			return g;
		}
	}
}
