// Stands in for the NGUI plug-in's widgets and small behaviours: UIWidget, UISprite, UILabel, UITexture, UIButton, UIGrid, UIPlaySound.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	public void MakePixelPerfect ()
	{
		if (mainTexture == null) return;
		width = mainTexture.width;
		height = mainTexture.height;
	}
}

public class UIButton : MonoBehaviour
{
	/// <summary>
	/// These colours are only stored here; NGUI's UIButton tints its target widget with them on
	/// hover, press and disable.
	/// </summary>
	public Color defaultColor = Color.white;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick ()
	{
		if (enabled) EventDelegate.Execute(onClick);
	}
}

/// <summary>
/// Lays its active children out in one column, sorted by name, when repositionNow is set.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;
	public bool repositionNow;

	void Update ()
	{
		if (!repositionNow) return;
		repositionNow = false;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		list.Sort(delegate (Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });
		for (int i = 0; i < list.Count; ++i)
			list[i].localPosition = new Vector3(0f, 0f - cellHeight * i, list[i].localPosition.z);
	}
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;
	AudioSource mSource;

	public void PlaySound ()
	{
		if (audioClip == null) return;
		if (mSource == null) mSource = gameObject.AddComponent<AudioSource>();
		mSource.clip = audioClip;
		mSource.volume = volume;
		mSource.Play();
	}

	void OnClick ()
	{
		if (enabled) PlaySound();
	}
}
