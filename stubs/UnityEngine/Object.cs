// Stand-in for the Unity engine's Object, GameObject, Component, Behaviour and MonoBehaviour: a plain
// object model that lets the game's scripts run on .NET. The frame loop, scenes and messages live in EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		public static void Destroy(Object obj)
		{
			if (obj) EngineHost.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied: passing a component throws InvalidCastException
			// here, whereas Unity clones the component's whole GameObject and returns the matching
			// component of the copy.
			GameObject copy = Copy((GameObject)original);
			EngineHost.AddRoot(copy);
			EngineHost.Activate(copy);
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy((GameObject)original);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			EngineHost.AddRoot(copy);
			EngineHost.Activate(copy);
			return copy;
		}

		// NGUITools.AddChild: the copy is under its parent, at local zero, before its Awake and OnEnable run.
		internal static GameObject InstantiateUnder(GameObject original, Transform parent)
		{
			GameObject copy = Copy(original);
			copy.transform.localPosition = Vector3.zero;
			copy.transform.localRotation = Quaternion.identity;
			copy.transform.localScale = Vector3.one;
			copy.transform.SetParent(parent);
			return copy;
		}

		// A destroyed or missing original can't be copied: the engine throws.
		static GameObject Copy(GameObject original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> pairs = new List<Component>();
			GameObject copy = CopyTree(original, map, pairs);
			copy.name = original.name + "(Clone)";
			for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map);
			return copy;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<Component> pairs)
		{
			GameObject go = new GameObject(src.name, false);
			go.tag = src.tag;
			go.activeSelfValue = src.activeSelf;
			map[src] = go;
			foreach (Component c in src.components)
			{
				Component n = c is Transform ? go.transform : go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				map[c] = n;
				pairs.Add(c);
				pairs.Add(n);
			}
			foreach (Transform child in src.transform.children)
			{
				CopyTree(child.gameObject, map, pairs).transform.SetParent(go.transform);
			}
			return go;
		}

		// Only public and [SerializeField] fields travel, as the engine serializes them; private state starts fresh.
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList && t.IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(CopyValue(e, map));
				return n;
			}
			if (t.IsClass && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false))
			{
				object n = Activator.CreateInstance(t, true);
				CopyFields(v, n, map);
				return n;
			}
			// Any other reference, such as a dictionary or an object of a class without
			// [Serializable], is handed over as is, so the copy shares it with the original. Unity
			// doesn't serialize such fields and leaves them as the copy's own constructor set
			// them.
			return v;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelfValue = true;
		internal bool isRoot;
		internal bool isPrefab;
		internal bool keptOnLoad;
		internal List<Component> components = new List<Component>();
		readonly Transform trans;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			trans = new Transform();
			Attach(trans);
			if (inScene) EngineHost.AddRoot(this);
		}

		public Transform transform { get { return trans; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get { return activeSelfValue && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
		}

		internal bool inScene
		{
			get { return trans.root.gameObject.isRoot; }
		}

		internal Component Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) EngineHost.behaviours.Add(mb);
			return c;
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (!inScene || destroyed) return;
			if (!was && activeInHierarchy) EngineHost.Activate(this);
			else if (was && !activeInHierarchy) EngineHost.Deactivate(this);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed) return (T)c;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				bool found = false;
				foreach (Component c in components) found |= r.type.IsInstanceOfType(c) && !c.destroyed;
				if (!found) AddComponent(r.type);
			}
			Component added = Attach((Component)Activator.CreateInstance(type, true));
			MonoBehaviour mb = added as MonoBehaviour;
			if (mb != null && activeInHierarchy && inScene && !EngineHost.loading) EngineHost.Awaken(mb);
			return added;
		}

		public void SendMessage(string methodName)
		{
			EngineHost.Send(this, methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			EngineHost.Send(this, methodName, value, true);
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (go.name != path[0] || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				for (int i = 1; i < path.Length && t != null; i++) t = t.Find(path[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array here, and null from
			// FindGameObjectWithTag, unlike Unity, which throws.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go.transform; } }

		public override string name { get { return go.name; } set { go.name = value; } }

		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Camera camera { get { return GetComponent<Camera>(); } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found) where T : Component
		{
			if (!t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components)
			{
				if (c is T && !c.destroyed) found.Add((T)c);
			}
			foreach (Transform child in t.children.ToArray()) Collect(child, found);
		}

		/// <summary>
		/// Only the overload without a value exists on Component here, while Unity's Component also
		/// has SendMessage with a value.
		/// </summary>
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				EngineHost.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool onEnableCalled;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineHost.StartRoutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return EngineHost.StartRoutine(this, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			EngineHost.StopRoutines(this, methodName);
		}

		public void StopAllCoroutines()
		{
			EngineHost.StopRoutines(this, null);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal string method;
		internal int resumeFrame;
		internal double resumeTime;
		internal WWW www;
		internal bool done;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type type;

		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
