// Stand-in for the Unity engine's player loop: scenes, messages, coroutines, trigger contacts and time.
// EngineHost is the small host-facing part that the example program and the tests drive in place of the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static bool loading;
		static List<GameObject> roots = new List<GameObject>();
		static List<Coroutine> routines = new List<Coroutine>();
		static List<Object> destroyQueue = new List<Object>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int pendingLoad = -1;

		public static List<string> Errors = new List<string>();
		public static bool QuitRequested;
		public static string DataPath = Path.Combine(Path.GetTempPath(), "unity-persistent-data");

		// Everything of the last run is gone: references kept in static fields compare equal to null.
		public static void Reset()
		{
			foreach (GameObject go in SceneObjects())
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			behaviours.Clear();
			roots.Clear();
			routines.Clear();
			destroyQueue.Clear();
			contacts.Clear();
			scenes.Clear();
			Errors.Clear();
			loading = false;
			pendingLoad = -1;
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			Screen.width = 1280;
			Screen.height = 720;
		}

		public static void RegisterScene(int index, string name, Action build)
		{
			scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		public static void Start()
		{
			LoadScene(0);
		}

		public static void Run(float seconds)
		{
			while (seconds > 1e-5f)
			{
				float step = Math.Min(seconds, 1f / 30f);
				Frame(step);
				seconds -= step;
			}
		}

		public static void PressKey(KeyCode key) { Input.pending.Add(key); }

		public static void SetMouse(Vector3 position) { Input.mousePosition = position; }

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		// A prefab lives outside every scene: Find and tags don't see it and it gets no messages.
		public static void MakePrefab(GameObject go)
		{
			if (go.transform.parent != null) go.transform.SetParent(null);
			RemoveRoot(go);
			go.isPrefab = true;
		}

		public static void Frame(float seconds)
		{
			FlushDestroys();
			Time.Advance(seconds);
			Input.NextFrame();
			MonoBehaviour[] all = behaviours.ToArray();
			StartPending();
			Physics();
			foreach (MonoBehaviour mb in all)
			{
				if (mb.started && mb.enabled && Live(mb)) Call(mb, "Update", null);
			}
			foreach (Coroutine r in routines.ToArray())
			{
				if (!r.done && Ready(r)) Advance(r);
			}
			routines.RemoveAll(r => r.done);
			foreach (MonoBehaviour mb in all)
			{
				if (mb.started && mb.enabled && Live(mb)) Call(mb, "LateUpdate", null);
			}
			FlushDestroys();
			if (pendingLoad >= 0)
			{
				int index = pendingLoad;
				pendingLoad = -1;
				LoadScene(index);
			}
		}

		// Start, once, for every enabled behaviour of an active object: at the top of each frame, and before the
		// host hands on a touch, which on the engine reaches the game in a frame's Update.
		public static void StartPending()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.started || !mb.enabled || !Live(mb)) continue;
				mb.started = true;
				IEnumerator r = Call(mb, "Start", null) as IEnumerator;
				if (r != null) StartRoutine(mb, r);
			}
		}

		static void FlushDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			behaviours.RemoveAll(b => b.destroyed);
		}

		internal static void LoadLevel(int index) { pendingLoad = index; }

		/// <summary>
		/// A name that no registered scene has leaves pendingLoad as it was, so nothing happens,
		/// whereas Unity logs an error that the level can't be loaded.
		/// </summary>
		internal static void LoadLevel(string name)
		{
			foreach (KeyValuePair<int, KeyValuePair<string, Action>> s in scenes)
			{
				if (s.Value.Key == name) pendingLoad = s.Key;
			}
		}

		static void LoadScene(int index)
		{
			foreach (GameObject go in roots.ToArray())
			{
				if (!go.keptOnLoad) DestroyNow(go);
			}
			HashSet<GameObject> before = new HashSet<GameObject>(roots);
			loading = true;
			try
			{
				// An index with no registered scene throws KeyNotFoundException here, out of Start
				// or Frame, whereas Unity logs an error and keeps the current scene.
				scenes[index].Value();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject go in roots.ToArray())
			{
				if (!before.Contains(go)) Activate(go);
			}
		}

		internal static void AddRoot(GameObject go)
		{
			if (go.isPrefab || go.isRoot) return;
			go.isRoot = true;
			roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			if (!go.isRoot) return;
			go.isRoot = false;
			roots.Remove(go);
		}

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject go in roots) AddTree(go.transform, all);
			return all;
		}

		static void AddTree(Transform t, List<GameObject> all)
		{
			all.Add(t.gameObject);
			foreach (Transform c in t.children) AddTree(c, all);
		}

		static bool Live(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.go.activeInHierarchy && mb.go.inScene;
		}

		// Awake once, then OnEnable, object by object, for everything that has just become active in the scene.
		internal static void Activate(GameObject go)
		{
			if (loading || !go.inScene || !go.activeInHierarchy || go.destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && go.activeInHierarchy) Awaken(mb);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (go.activeInHierarchy) Activate(child.gameObject);
			}
		}

		internal static void Awaken(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
			if (mb.enabled && !mb.onEnableCalled && Live(mb))
			{
				mb.onEnableCalled = true;
				Call(mb, "OnEnable", null);
			}
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				StopRoutines(mb, null);
				if (mb.onEnableCalled)
				{
					mb.onEnableCalled = false;
					Call(mb, "OnDisable", null);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null)
			{
				AudioSource source = b as AudioSource;
				if (source != null && source.enabled) source.Play();
				return;
			}
			if (!mb.awoken || !Live(mb)) return;
			if (mb.enabled && !mb.onEnableCalled)
			{
				mb.onEnableCalled = true;
				Call(mb, "OnEnable", null);
			}
			else if (!mb.enabled && mb.onEnableCalled)
			{
				mb.onEnableCalled = false;
				Call(mb, "OnDisable", null);
			}
		}

		internal static void QueueDestroy(Object o)
		{
			if (!destroyQueue.Contains(o)) destroyQueue.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			Component comp = o as Component;
			if (go != null)
			{
				if (go.activeInHierarchy && go.inScene) Deactivate(go);
				List<GameObject> tree = new List<GameObject>();
				AddTree(go.transform, tree);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.awoken) Call(mb, "OnDestroy", null);
					}
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				RemoveRoot(go);
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					foreach (Component c in g.components)
					{
						c.destroyed = true;
						if (c is MonoBehaviour) StopRoutines((MonoBehaviour)c, null);
					}
				}
			}
			else if (comp != null)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null)
				{
					StopRoutines(mb, null);
					if (mb.onEnableCalled && Live(mb)) Call(mb, "OnDisable", null);
					if (mb.awoken) Call(mb, "OnDestroy", null);
				}
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
			}
			else
			{
				o.destroyed = true;
			}
		}

		/// <summary>
		/// A message that no behaviour takes is dropped without a word here, whereas Unity's
		/// default SendMessageOptions.RequireReceiver logs an error for it.
		/// </summary>
		internal static void Send(GameObject go, string name, object value, bool hasValue)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				MethodInfo m = hasValue ? Find(mb.GetType(), name, 1) : null;
				if (m != null && value != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) m = null;
				if (m != null) Invoke(mb, m, new object[] { value });
				else if ((m = Find(mb.GetType(), name, 0)) != null) Invoke(mb, m, null);
			}
		}

		internal static void SendTrigger(Collider target, Collider other)
		{
			if (!target.gameObject.activeInHierarchy) return;
			foreach (Component c in target.gameObject.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				MethodInfo m = mb == null || mb.destroyed ? null : Find(mb.GetType(), "OnTriggerEnter", 1);
				if (m != null) Invoke(mb, m, new object[] { other });
			}
		}

		static object Call(MonoBehaviour mb, string name, object[] args)
		{
			MethodInfo m = Find(mb.GetType(), name, 0);
			return m == null ? null : Invoke(mb, m, args);
		}

		static MethodInfo Find(Type type, string name, int count)
		{
			string key = type.FullName + ":" + name + ":" + count;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == count) found = m;
				}
			}
			methods[key] = found;
			return found;
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException.ToString());
				return null;
			}
		}

		internal static void Report(string error)
		{
			Errors.Add(error);
			Console.Error.WriteLine(error);
		}

		// As on the engine, only a coroutine started by its method's name has a name that StopCoroutine(string) stops.
		internal static Coroutine StartRoutine(MonoBehaviour owner, string method)
		{
			return StartRoutine(owner, Call(owner, method, null) as IEnumerator, method);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method = null)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Report("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine r = new Coroutine();
			r.owner = owner;
			r.routine = routine;
			r.method = method;
			routines.Add(r);
			Advance(r);
			return r;
		}

		internal static void StopRoutines(MonoBehaviour owner, string method)
		{
			foreach (Coroutine r in routines)
			{
				if (r.owner == owner && (method == null || r.method == method)) r.done = true;
			}
		}

		static void Advance(Coroutine r)
		{
			try
			{
				if (!r.routine.MoveNext())
				{
					r.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Report(e.ToString());
				r.done = true;
				return;
			}
			object y = r.routine.Current;
			r.resumeFrame = Time.frameCount + 1;
			r.resumeTime = y is WaitForSeconds ? Time.exactTime + ((WaitForSeconds)y).seconds : -1;
			r.www = y as WWW;
		}

		static bool Ready(Coroutine r)
		{
			if (Time.frameCount < r.resumeFrame) return false;
			if (r.www != null) return r.www.isDone;
			return r.resumeTime < 0 || Time.exactTime + 1e-6 >= r.resumeTime;
		}

		// Two enabled colliders of active objects whose world boxes begin to overlap, one a trigger, both get OnTriggerEnter.
		static void Physics()
		{
			List<Collider> all = new List<Collider>();
			List<GameObject> objects = SceneObjects();
			foreach (GameObject go in objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (col != null && col.enabled && !col.destroyed) all.Add(col);
				}
			}
			Bounds[] boxes = new Bounds[all.Count];
			for (int i = 0; i < all.Count; i++) boxes[i] = all[i].bounds;
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Unity sends trigger messages only when one of the two has a Rigidbody, and
					// it also sends OnTriggerStay and OnTriggerExit. Here no Rigidbody is needed,
					// and a pair that stops overlapping just drops out of contacts with no
					// message.
					if (!a.isTrigger && !b.isTrigger) continue;
					if (!boxes[i].Intersects(boxes[j]) || Related(a.transform, b.transform)) continue;
					now.Add((a, b));
					if (!contacts.Contains((a, b))) entered.Add((a, b));
				}
			}
			contacts = now;
			foreach ((Collider a, Collider b) in entered)
			{
				SendTrigger(a, b);
				SendTrigger(b, a);
			}
		}

		static bool Related(Transform a, Transform b)
		{
			for (Transform t = a; t != null; t = t.parent) if (t == b) return true;
			for (Transform t = b; t != null; t = t.parent) if (t == a) return true;
			return false;
		}
	}

	public struct Bounds
	{
		internal Vector3 min, max;

		public bool Contains(Vector3 p)
		{
			return min.x <= p.x && p.x <= max.x && min.y <= p.y && p.y <= max.y && min.z <= p.z && p.z <= max.z;
		}

		public bool Intersects(Bounds o)
		{
			// Boxes whose faces only touch don't count here because every comparison is strict,
			// whereas Unity's Bounds.Intersects counts touching boxes as intersecting.
			return min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;
		}
	}
}
