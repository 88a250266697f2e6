// Stands in for the iTween plug-in: MoveTo driven by a Hash of arguments, on scaled time.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInExpo, easeOutBounce }

	float tx = float.NaN, ty = float.NaN, time = 1f, wait, elapsed;
	bool local, running, done;
	EaseType ease = EaseType.linear;
	string onComplete;
	GameObject onCompleteTarget;
	Vector3 start, end;

	static public Hashtable Hash (params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>
	/// Keys match without regard to case; numbers may be int or float. Axes not given keep their value.
	/// </summary>
	static public void MoveTo (GameObject target, Hashtable args)
	{
		// MoveTo here reads only x, y, time, delay, islocal, easetype, oncomplete and
		// oncompletetarget, so iTween keys such as z or speed have no effect. Without an easetype
		// the move is linear, where iTween's default is easeOutExpo.
		Hashtable h = new Hashtable();
		foreach (DictionaryEntry e in args) h[e.Key.ToString().ToLowerInvariant()] = e.Value;
		iTween it = target.AddComponent<iTween>();
		if (h.Contains("x")) it.tx = System.Convert.ToSingle(h["x"]);
		if (h.Contains("y")) it.ty = System.Convert.ToSingle(h["y"]);
		if (h.Contains("time")) it.time = System.Convert.ToSingle(h["time"]);
		if (h.Contains("delay")) it.wait = System.Convert.ToSingle(h["delay"]);
		if (h.Contains("islocal")) it.local = System.Convert.ToBoolean(h["islocal"]);
		if (h["easetype"] is EaseType) it.ease = (EaseType)h["easetype"];
		it.onComplete = h["oncomplete"] as string;
		it.onCompleteTarget = h.Contains("oncompletetarget") ? h["oncompletetarget"] as GameObject : target;
	}

	void Update ()
	{
		if (done) return;
		float dt = Time.deltaTime;
		if (!running)
		{
			wait -= dt;
			if (wait > 0f) return;
			dt = -wait;
			Begin();
		}
		elapsed += dt;
		if (elapsed < time)
		{
			Place(start + (end - start) * Ease(elapsed / time));
			return;
		}
		Place(end);
		done = true;
		if (onComplete != null && onCompleteTarget != null) onCompleteTarget.SendMessage(onComplete);
		Destroy(this);
	}

	void Begin ()
	{
		running = true;
		iTween[] all = GetComponentsInChildren<iTween>();
		for (int i = 0; i < all.Length; ++i)
		{
			iTween o = all[i];
			if (o == this || o.gameObject != gameObject || !o.running || o.done) continue;
			o.done = true;
			Destroy(o);
		}
		start = local ? transform.localPosition : transform.position;
		end = start;
		if (!float.IsNaN(tx)) end.x = tx;
		if (!float.IsNaN(ty)) end.y = ty;
	}

	void Place (Vector3 p)
	{
		if (local) transform.localPosition = p;
		else transform.position = p;
	}

	float Ease (float t)
	{
		if (ease == EaseType.easeInExpo) return Mathf.Pow(2f, 10f * (t - 1f));
		if (ease != EaseType.easeOutBounce) return t;
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
