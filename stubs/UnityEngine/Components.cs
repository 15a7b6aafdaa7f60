// Stand-in for the Unity engine: the components' plain state, the plain 2D physics, resources,
// preferences and the log, written from how the game's scripts use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 center;

		internal Rect WorldBox
		{
			get
			{
				var scale = transform.lossyScale;
				var c = (Vector2)transform.position + new Vector2(center.x * scale.x, center.y * scale.y);
				var s = new Vector2(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y));
				return new Rect(c.x - s.x / 2, c.y - s.y / 2, s.x, s.y);
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class SphereCollider : Collider
	{
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
		public Vector2 normal;
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public Collider2D collider { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; }
	}

	/// <summary>
	/// Plain physics: gravity and velocity for non-kinematic bodies, then their boxes against every
	/// other active collider.
	/// </summary>
	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		private const float Touch = 0.01f;
		private static readonly HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();
		private static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		internal static void Step(float dt)
		{
			var all = Host.SceneObjects().Where(o => o.activeInHierarchy).ToList();
			var colliders = all.SelectMany(o => o.GetComponents<BoxCollider2D>()).Where(c => c.enabled).ToList();
			var live = new HashSet<Collider2D>(colliders);
			triggers.RemoveWhere(p => !live.Contains(p.Item1) || !live.Contains(p.Item2));
			contacts.RemoveWhere(p => !live.Contains(p.Item1) || !live.Contains(p.Item2));
			// Only bodies that are not kinematic move, and only their own box is tested and pushed
			// out of others. Unity's solver also handles rotation, friction and bounce.
			foreach (var body in all.Select(o => o.rigidbody2D).Where(b => b != null && !b.isKinematic))
			{
				body.velocity += gravity * body.gravityScale * dt;
				body.transform.position += (Vector3)(body.velocity * dt);
				var box = body.GetComponent<BoxCollider2D>();
				if (box == null || !box.enabled) continue;
				foreach (var other in colliders.Where(c => c.gameObject != body.gameObject))
				{
					var pair = (box, other);
					var a = box.WorldBox;
					var b = other.WorldBox;
					Overlap(a, b, out float ox, out float oy);
					// Leaving a trigger only drops the pair, and no OnTriggerExit2D is sent as
					// Unity would.
					if (box.isTrigger || other.isTrigger)
					{
						if (ox > 0 && oy > 0)
						{
							if (triggers.Add(pair))
							{
								Host.SendObject(box.gameObject, "OnTriggerEnter2D", other);
								Host.SendObject(other.gameObject, "OnTriggerEnter2D", box);
							}
						}
						else triggers.Remove(pair);
						continue;
					}
					if (ox > 0 && oy > 0)
					{
						var p = body.transform.position;
						if (ox < oy)
						{
							p.x += a.center.x < b.center.x ? -ox : ox;
							body.velocity.x = 0;
						}
						else
						{
							p.y += a.center.y < b.center.y ? -oy : oy;
							body.velocity.y = 0;
						}
						body.transform.position = p;
						Overlap(box.WorldBox, b, out ox, out oy);
					}
					// Only enter and exit are sent. Unity also sends OnCollisionStay2D on each
					// step while the boxes touch.
					bool touching = (ox > -Touch && oy > Touch) || (oy > -Touch && ox > Touch);
					if (touching && contacts.Add(pair))
					{
						Host.SendObject(box.gameObject, "OnCollisionEnter2D", Collide(box, other));
						Host.SendObject(other.gameObject, "OnCollisionEnter2D", Collide(other, box));
					}
					else if (!touching && contacts.Remove(pair))
					{
						Host.SendObject(box.gameObject, "OnCollisionExit2D", Collide(box, other));
						Host.SendObject(other.gameObject, "OnCollisionExit2D", Collide(other, box));
					}
				}
			}
		}

		private static void Overlap(Rect a, Rect b, out float x, out float y)
		{
			x = Math.Min(a.xMax, b.xMax) - Math.Max(a.x, b.x);
			y = Math.Min(a.yMax, b.yMax) - Math.Max(a.y, b.y);
		}

		/// <summary>What the receiver hears: the other object, and one contact in the middle of the touching edge.</summary>
		private static Collision2D Collide(BoxCollider2D receiver, BoxCollider2D other)
		{
			var a = receiver.WorldBox;
			var b = other.WorldBox;
			Overlap(a, b, out float ox, out float oy);
			var contact = new ContactPoint2D();
			if (oy >= ox)
			{
				bool right = a.center.x > b.center.x;
				contact.normal = new Vector2(right ? 1 : -1, 0);
				contact.point = new Vector2(right ? b.xMax : b.x, Math.Max(a.y, b.y) + oy / 2);
			}
			else
			{
				bool above = a.center.y > b.center.y;
				contact.normal = new Vector2(0, above ? 1 : -1);
				contact.point = new Vector2(Math.Max(a.x, b.x) + ox / 2, above ? b.yMax : b.y);
			}
			// One contact point is given, where Unity may report several.
			return new Collision2D { gameObject = other.gameObject, collider = other, contacts = new[] { contact } };
		}
	}

	/// <summary>
	/// An orthographic camera: screen points map linearly around its position with Screen's size.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
		}

		/// <summary>
		/// The camera's rect is ignored in both mappings, while Unity maps into that viewport.
		/// </summary>
		private float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(
				(p.x - c.x) / HalfWidth * Screen.width / 2 + Screen.width / 2f,
				(p.y - c.y) / orthographicSize * Screen.height / 2 + Screen.height / 2f,
				p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(
				c.x + (p.x - Screen.width / 2f) / (Screen.width / 2f) * HalfWidth,
				c.y + (p.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize,
				c.z + p.z);
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public void Play()
		{
			// Nothing is heard: the clip's name is logged instead, and Stop does nothing.
			if (clip != null) Debug.Log("play " + clip.name);
		}

		public void Stop() { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (clip != null) Debug.Log("play " + clip.name);
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture;

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public int sortingOrder;
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			name = string.Empty;
		}

		public void SetPixels(Color[] colors)
		{
			// Only the size is checked and the pixels are not kept, unlike Unity. Apply does
			// nothing.
			if (colors.Length != width * height) throw new ArgumentException("Array size must be width * height");
		}

		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect textureRect { get; private set; }

		/// <summary>At 100 pixels a unit.</summary>
		public Bounds bounds
		{
			get { return new Bounds(Vector3.zero, new Vector3(textureRect.width / 100f, textureRect.height / 100f, 0)); }
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// The pivot is ignored, so the bounds are always centred on zero, whereas Unity's
			// pivot moves their centre.
			return new Sprite { texture = texture, textureRect = rect, name = texture.name };
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
	}

	/// <summary>
	/// Loads files from the Resources folder beside the game: .xml and .txt as TextAssets, .png as
	/// Texture2Ds sized from the file's header.
	/// </summary>
	public static class Resources
	{
		private static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path)
		{
			var full = Path.Combine(Root, path);
			var dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			var file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault();
			return file == null ? null : LoadFile(file);
		}

		public static Object[] LoadAll(string path)
		{
			var dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(LoadFile).Where(o => o != null).ToArray();
		}

		private static Object LoadFile(string file)
		{
			var name = Path.GetFileNameWithoutExtension(file);
			var bytes = File.ReadAllBytes(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".xml":
				case ".txt":
					return new TextAsset { name = name, bytes = bytes };
				case ".png":
					// A PNG stores its width and height as big-endian four-byte values at offsets
					// 16 and 20, in its IHDR chunk. The pixels are not decoded, unlike Unity.
					return new Texture2D(BigEndian(bytes, 16), BigEndian(bytes, 20)) { name = name };
				default:
					return null;
			}
		}

		private static int BigEndian(byte[] b, int i)
		{
			return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
		}
	}

	/// <summary>Preferences held in memory for the run, kept across level loads.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Nothing is written to disk, unlike Unity's PlayerPrefs.
		/// </summary>
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	/// <summary>Writes each message as one line to standard output.</summary>
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum DeviceType
	{
		Unknown, Handheld, Desktop
	}

	public static class SystemInfo
	{
		/// <summary>
		/// This is always Desktop here, while Unity reports the actual device.
		/// </summary>
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
	}
}
