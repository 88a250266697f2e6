// Small builders that set up objects as a Unity scene's inspector would: names, tags, positions, widgets,
// colliders, tweens and NGUI button wiring (UIButton.onClick entries of EventDelegate(target, method)).
using UnityEngine;

public static class Build
{
	/// <summary>
	/// Parenting happens before the position is set, so x and y are always local to the parent, or
	/// world coordinates when parent is null. z is always 0, and a null tag leaves the object's
	/// default tag in place.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>
	/// Returns the same object so a builder call can be wrapped, as in Off(Spr(...)), and the
	/// result stored while it starts inactive.
	/// </summary>
	public static GameObject Off(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static UISprite Sprite(GameObject go, string sprite, int depth = 1)
	{
		UISprite s = go.AddComponent<UISprite>();
		s.spriteName = sprite;
		s.depth = depth;
		return s;
	}

	public static GameObject Spr(string name, GameObject parent, float x, float y, string sprite, int depth = 1)
	{
		GameObject go = Obj(name, parent, x, y);
		Sprite(go, sprite, depth);
		return go;
	}

	public static GameObject Label(string name, GameObject parent, float x, float y, string text, int depth = 5)
	{
		GameObject go = Obj(name, parent, x, y);
		UILabel l = go.AddComponent<UILabel>();
		l.text = text;
		l.depth = depth;
		return go;
	}

	/// <summary>
	/// The box depth is fixed at 50 whatever w and h are. With on = false the collider exists but
	/// is disabled; the command helpers then report the object as not clickable and skip it when
	/// hit-testing.
	/// </summary>
	public static BoxCollider Box(GameObject go, float w, float h, bool trigger = false, bool on = true)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = new Vector3(w, h, 50);
		b.isTrigger = trigger;
		b.enabled = on;
		return b;
	}

	// Tweens are added disabled: they play when a script or a tween end starts them.
	public static T Tween<T>(GameObject go, float duration, params EventDelegate[] onFinished) where T : UITweener
	{
		T t = go.AddComponent<T>();
		t.duration = duration;
		t.enabled = false;
		t.onFinished.AddRange(onFinished);
		return t;
	}

	public static TweenScale Scale(GameObject go, float duration, Vector3 from, Vector3 to, params EventDelegate[] onFinished)
	{
		TweenScale t = Tween<TweenScale>(go, duration, onFinished);
		t.from = from;
		t.to = to;
		return t;
	}

	/// <summary>
	/// The tween's end is the object's local position at the moment of the call, so Move has to
	/// come after the object is placed. For example, an object at (0, 0) moved from (0, -100) rises
	/// 100 units into its spot.
	/// </summary>
	public static TweenPosition Move(GameObject go, float duration, Vector3 from, params EventDelegate[] onFinished)
	{
		TweenPosition t = Tween<TweenPosition>(go, duration, onFinished);
		t.from = from;
		t.to = go.transform.localPosition;
		return t;
	}

	public static TweenAlpha Alpha(GameObject go, float duration, float from, float to, params EventDelegate[] onFinished)
	{
		TweenAlpha t = Tween<TweenAlpha>(go, duration, onFinished);
		t.from = from;
		t.to = to;
		return t;
	}

	public static EventDelegate Call(MonoBehaviour target, string method)
	{
		return new EventDelegate(target, method);
	}

	/// <summary>
	/// An existing UIButton is reused, so Click after Button adds to the component Button made.
	/// Each call appends one more onClick entry, so the list grows and is never replaced.
	/// </summary>
	public static UIButton Click(GameObject go, MonoBehaviour target, string method)
	{
		UIButton b = go.GetComponent<UIButton>();
		if (b == null) b = go.AddComponent<UIButton>();
		b.onClick.Add(Call(target, method));
		return b;
	}

	// A menu button: sprite, collider, UIButton and its click sound, whose clip LoadAudio takes from the AudioHandler.
	public static GameObject Button(string name, GameObject parent, float x, float y, string sprite, LoadAudio._PlayClip clip = LoadAudio._PlayClip.click01)
	{
		GameObject go = Spr(name, parent, x, y, sprite, 3);
		Box(go, 100, 100);
		go.AddComponent<UIButton>();
		go.AddComponent<UIPlaySound>();
		// Every menu button gets a 100×100 collider, a depth-3 sprite and its own UIButton. That
		// is why a later Click on it appends to this button rather than adding a second one.
		go.AddComponent<LoadAudio>().PlayClip = clip;
		return go;
	}

	public static GameObject Particle(string name)
	{
		// The particle object has no parent and carries the tag "FxTemporaire". A new Material is
		// set as its renderer's shared material before the object goes to EngineHost.MakePrefab.
		GameObject go = Obj(name, null, 0, 0, "FxTemporaire");
		go.AddComponent<ParticleSystem>();
		go.AddComponent<Renderer>().sharedMaterial = new Material();
		go.AddComponent<ParticleAnimator>();
		go.AddComponent<SetRenderQueue>();
		EngineHost.MakePrefab(go);
		return go;
	}
}
