// Typed commands that stand in for the player's touches and keys. Run prints its answer first, then lets the
// game act: tap, drag and key hand on the touch once every object switched on before it has run its Start, as on
// the engine, and then run one frame (1/30 s); wait runs the given time, show runs none.
using System;
using System.Globalization;
using UnityEngine;

public static class Commands
{
	public const float FrameTime = 1f / 30f;

	public static string Run(string line)
	{
		string[] a = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return "";
		string rest = line.Trim().Substring(a[0].Length).Trim();
		Func<string> act = null;
		float frames = FrameTime;
		string output;
		switch (a[0].ToLowerInvariant())
		{
			case "tap": output = Tap(rest, out act); break;
			case "drag": output = Drag(a, out act); break;
			case "key": output = Key(rest, out act); break;
			case "wait": output = Wait(rest, out frames); break;
			case "show": output = Show(rest); frames = 0; break;
			default: output = "unknown command " + a[0] + " (tap NAME, drag NAME X Y, key escape, wait SECONDS, show NAME, quit)"; frames = 0; break;
		}
		Console.WriteLine(output);
		if (act != null) EngineHost.StartPending();
		string more = act != null ? act() : null;
		if (!string.IsNullOrEmpty(more))
		{
			Console.WriteLine(more);
			output += "\n" + more;
		}
		if (frames > 0) EngineHost.Run(frames);
		return output;
	}

	static string Tap(string name, out Func<string> act)
	{
		act = null;
		GameObject go = Find(name);
		if (go == null) return "no object named " + name;
		if (!Clickable(go)) return go.name + " is not clickable";
		act = delegate
		{
			go.SendMessage("OnClick");
			return null;
		};
		return "tap " + go.name;
	}

	// Drags the object and drops it on what lies at X,Y in the field (the level's ModulesOnField; the screen outside a level).
	static string Drag(string[] a, out Func<string> act)
	{
		act = null;
		float x, y;
		if (a.Length < 4 || !Number(a[a.Length - 2], out x) || !Number(a[a.Length - 1], out y)) return "usage: drag NAME X Y";
		string name = string.Join(" ", a, 1, a.Length - 3);
		GameObject go = Find(name);
		if (go == null) return "no object named " + name;
		if (!Clickable(go)) return go.name + " is not draggable";
		Vector3 at = Origin() + new Vector3(x, y, 0);
		GameObject target = HitAt(at, go);
		act = delegate
		{
			UICamera.draggedObject = go;
			go.SendMessage("OnDragStart");
			GameObject d = UICamera.draggedObject;
			if (d == null) return "nothing dragged: no copies left";
			d.SendMessage("OnDrag", (Vector2)(at - d.transform.position));
			UICamera.hoveredObject = HitAt(at, d);
			UICamera.lastHit = new RaycastHit { point = at, normal = new Vector3(0, 0, -1) };
			d.SendMessage("OnDragEnd");
			UICamera.draggedObject = null;
			return null;
		};
		return "drag " + go.name + " onto " + (target != null ? target.name : "nothing") + " at " + x + " " + y;
	}

	static string Key(string key, out Func<string> act)
	{
		act = null;
		if (key.ToLowerInvariant() != "escape") return "unknown key " + key + " (key escape)";
		act = delegate
		{
			EngineHost.PressKey(KeyCode.Escape);
			return null;
		};
		return "key escape";
	}

	static string Wait(string seconds, out float s)
	{
		if (!Number(seconds, out s) || s < 0)
		{
			s = 0;
			return "usage: wait SECONDS";
		}
		return "wait " + seconds + " s";
	}

	static string Show(string name)
	{
		GameObject go = Find(name);
		if (go == null) return "no object named " + name;
		string s = Info(go);
		for (int i = 0; i < go.transform.childCount; i++) s += "\n  " + Info(go.transform.GetChild(i).gameObject);
		return s;
	}

	static string Info(GameObject go)
	{
		string s = go.name + (go.activeInHierarchy ? " active" : go.activeSelf ? " active (parent inactive)" : " inactive") + " at " + go.transform.localPosition;
		float z = go.transform.localEulerAngles.z;
		if (Mathf.Abs(z) > 0.5f) s += " rotated " + Mathf.Round(z);
		if (go.transform.localScale != Vector3.one) s += " scale " + go.transform.localScale;
		if (go.tag != "Untagged") s += " tag " + go.tag;
		UISprite sp = go.GetComponent<UISprite>();
		if (sp != null) s += " sprite " + sp.spriteName + (sp.fillAmount < 1 ? " fill " + sp.fillAmount.ToString("F2", CultureInfo.InvariantCulture) : "");
		UILabel l = go.GetComponent<UILabel>();
		if (l != null) s += " label \"" + l.text.Replace("\n", "\\n") + "\"";
		UITexture t = go.GetComponent<UITexture>();
		if (t != null) s += t.mainTexture != null ? " texture " + t.mainTexture.width + "x" + t.mainTexture.height : " no texture";
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null && w.color.a < 1) s += " alpha " + w.color.a.ToString("F2", CultureInfo.InvariantCulture);
		BoxCollider b = go.GetComponent<BoxCollider>();
		if (b != null && !b.isTrigger) s += b.enabled ? " clickable" : " not clickable";
		return s;
	}

	// "@X,Y" is the topmost object at X,Y of the field. Else an active object by name or path first, else any
	// object of that name or path under the UI root, inactive too.
	static GameObject Find(string name)
	{
		if (name.StartsWith("@")) return At(name.Substring(1));
		GameObject go = name.Length > 0 ? GameObject.Find(name) : null;
		GameObject root = GameObject.Find("UIRoot");
		return go != null || root == null ? go : Search(root.transform, name);
	}

	static GameObject Search(Transform t, string name)
	{
		Transform found = t.Find(name);
		if (found != null) return found.gameObject;
		for (int i = 0; i < t.childCount; i++)
		{
			GameObject go = Search(t.GetChild(i), name);
			if (go != null) return go;
		}
		return null;
	}

	static bool Clickable(GameObject go)
	{
		BoxCollider b = go.GetComponent<BoxCollider>();
		return go.activeInHierarchy && b != null && b.enabled;
	}

	static GameObject At(string point)
	{
		string[] p = point.Split(',');
		float x, y;
		if (p.Length != 2 || !Number(p[0], out x) || !Number(p[1], out y)) return null;
		return HitAt(Origin() + new Vector3(x, y, 0), null);
	}

	static Vector3 Origin()
	{
		GameObject field = GameObject.Find("ModulesOnField");
		return field != null ? field.transform.position : Vector3.zero;
	}

	// The topmost (highest widget depth) active object with an enabled collider whose box holds the point.
	static GameObject HitAt(Vector3 at, GameObject ignore)
	{
		GameObject root = GameObject.Find("UIRoot");
		if (root == null) return null;
		GameObject best = null;
		int bestDepth = int.MinValue;
		foreach (BoxCollider b in root.transform.GetComponentsInChildren<BoxCollider>())
		{
			if (!b.enabled || Under(b.transform, ignore) || !b.bounds.Contains(at)) continue;
			UIWidget w = b.GetComponent<UIWidget>();
			int depth = w != null ? w.depth : 0;
			if (depth >= bestDepth)
			{
				best = b.gameObject;
				bestDepth = depth;
			}
		}
		return best;
	}

	static bool Under(Transform t, GameObject go)
	{
		for (; t != null && go != null; t = t.parent) if (t.gameObject == go) return true;
		return false;
	}

	static bool Number(string s, out float f)
	{
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}
}
