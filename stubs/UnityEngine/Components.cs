// Stand-in for the Unity engine's built-in components and assets: colliders, camera, audio, animator, particles,
// renderer, material, textures and WWW. Nothing is drawn or heard; each keeps the state the scripts read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool enabledValue = true;
		public bool isTrigger;

		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }

		// The collider's box in world space.
		public virtual Bounds bounds
		{
			get
			{
				// This stub gives a zero-size box at the transform's position; Unity's bounds
				// enclose the collider's actual shape.
				Vector3 p = transform.position;
				return new Bounds { min = p, max = p };
			}
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center = Vector3.zero;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2f;
				// Rotation is ignored here, so the box stays axis-aligned around an unrotated
				// centre; Unity's bounds enclose the rotated box.
				Vector3 c = transform.position + Vector3.Scale(center, s);
				return new Bounds { min = c - half, max = c + half };
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 1f;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public float aspect { get { return Screen.width / (float)Screen.height; } }
	}

	public sealed class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		double startedAt = double.NegativeInfinity;

		public float time
		{
			get { return isPlaying ? Time.realtimeSinceStartup - (float)startedAt : 0f; }
			set { if (isPlaying) startedAt = Time.realtimeSinceStartup - value; }
		}

		public bool isPlaying
		{
			get { return clip != null && enabled && gameObject.activeInHierarchy && Time.realtimeSinceStartup - startedAt < clip.length; }
		}

		public void Play() { startedAt = Time.realtimeSinceStartup; }
	}

	public sealed class Animator : Behaviour
	{
		public float speed = 1f;
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetInteger(string name, int value) { parameters[name] = value; }

		public void SetBool(string name, bool value) { parameters[name] = value; }

		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }

	}

	public sealed class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float time;

		public void Simulate(float t, bool withChildren, bool restart)
		{
			// This stub only moves the time counter and ignores withChildren; Unity also advances
			// the particles themselves.
			time = restart ? t : time + t;
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;

		public Material material
		{
			get
			{
				if (sharedMaterial != null && !sharedMaterial.instance) sharedMaterial = new Material(sharedMaterial);
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	public sealed class Material : Object
	{
		public int renderQueue = 2000;
		internal bool instance;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			renderQueue = source.renderQueue;
			instance = true;
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	// Fetches its url (http, https or file) in the background; a coroutine that yields it waits until it is done.
	public sealed class WWW : IDisposable
	{
		Task<byte[]> fetch;
		static HttpClient http = new HttpClient();

		public WWW(string url)
		{
			Uri uri = new Uri(url);
			fetch = uri.IsFile ? Task.Run(() => File.ReadAllBytes(uri.LocalPath)) : http.GetByteArrayAsync(uri);
		}

		public bool isDone { get { return fetch.IsCompleted; } }

		public byte[] bytes { get { return fetch.IsCompletedSuccessfully ? fetch.Result : new byte[0]; } }

		// A texture of the image's size when the bytes are a PNG or JPEG image; null otherwise.
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G') return new Texture2D(Int(b, 16, 4), Int(b, 20, 4));
				for (int i = 2; b.Length > 9 && b[0] == 0xFF && b[1] == 0xD8 && i + 9 < b.Length; i += 2 + Int(b, i + 2, 2))
				{
					if (b[i] != 0xFF) break;
					if (b[i + 1] >= 0xC0 && b[i + 1] <= 0xC2) return new Texture2D(Int(b, i + 7, 2), Int(b, i + 5, 2));
				}
				return null;
			}
		}

		static int Int(byte[] b, int at, int count)
		{
			int v = 0;
			for (int i = 0; i < count; i++) v = v << 8 | b[at + i];
			return v;
		}

		public void Dispose() { }
	}
}
