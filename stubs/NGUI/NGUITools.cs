// Stands in for the NGUI plug-in's helpers: NGUITools, RealTime, UICamera's shared state and EventDelegate.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

static public class NGUITools
{
	/// <summary>
	/// The copy is parented before it wakes, then reset to the parent's origin.
	/// </summary>
	static public GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.InstantiateUnder(prefab, parent != null ? parent.transform : null);
		Transform t = go.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		return go;
	}

	/// <summary>
	/// A game object leaves its parent at once, so child counts and lookups no longer see it.
	/// </summary>
	static public void Destroy (Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}
}

static public class RealTime
{
	static public float deltaTime { get { return Time.unscaledDeltaTime; } }
}

/// <summary>
/// Set by whoever delivers pointer events (the host, or UIDragDropItem for the dragged copy).
/// </summary>
static public class UICamera
{
	static public GameObject hoveredObject;
	static public RaycastHit lastHit;
	static public GameObject draggedObject;
}

[System.Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	EventDelegate () { }

	public EventDelegate (MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute ()
	{
		if (target == null || string.IsNullOrEmpty(methodName)) return;
		for (System.Type t = target.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (m == null) continue;
			m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			return;
		}
	}

	static public void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; ++i) if (list[i] != null) list[i].Execute();
	}
}
