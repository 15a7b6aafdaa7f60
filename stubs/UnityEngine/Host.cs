// Stand-in for the Unity engine: the host that loads scenes and runs frames. Host is the one class
// that is not Unity's: a program or a test plays the host's part through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The scene builders, by level index.</summary>
		public static readonly List<Action> Scenes = new List<Action>();

		/// <summary>Every draw call of the last frame's Repaint pass, one line each.</summary>
		public static readonly List<string> Drawn = new List<string>();

		/// <summary>Set by Application.Quit.</summary>
		public static bool Quit;

		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Object> toDestroy = new List<Object>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		private static bool inFrame, building;
		private static int pendingLevel = -1;
		internal static int frameCount;

		internal static readonly HashSet<string> buttonsHeld = new HashSet<string>(), buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		private static readonly List<string> pressed = new List<string>(), released = new List<string>();
		private static readonly List<KeyCode> keysPressed = new List<KeyCode>();
		internal static Vector2 pointer = new Vector2(-1, -1);
		private static bool clickPending;
		private static string typed = string.Empty;

		public static void Press(string button) { pressed.Add(button); }
		public static void Release(string button) { released.Add(button); }
		public static void PressKey(KeyCode key) { keysPressed.Add(key); }
		public static void Type(string text) { typed += text; }

		/// <summary>Moves the pointer to a GUI point (origin top left) and clicks there next frame.</summary>
		public static void Click(float x, float y)
		{
			pointer = new Vector2(x, y);
			clickPending = true;
		}

		/// <summary>Takes an object out of the scene: it gets no messages, and its clones are scene objects.</summary>
		public static void Prefab(GameObject go)
		{
			foreach (var o in Tree(go))
			{
				o.prefab = true;
				objects.Remove(o);
			}
		}

		/// <summary>Runs one frame of the given length in seconds.</summary>
		public static void Frame(float seconds = 1 / 60f)
		{
			try
			{
				RunFrame(seconds);
			}
			finally
			{
				toDestroy.Clear();
				buttonsDown.Clear();
				buttonsUp.Clear();
				keysDown.Clear();
				clickPending = false;
				typed = string.Empty;
				inFrame = false;
			}
			if (pendingLevel >= 0)
			{
				var level = pendingLevel;
				pendingLevel = -1;
				LoadLevel(level);
			}
		}

		private static void RunFrame(float seconds)
		{
			inFrame = true;
			frameCount++;
			Drawn.Clear();
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in pressed) { buttonsHeld.Add(b); buttonsDown.Add(b); }
			foreach (var b in released) { buttonsHeld.Remove(b); buttonsUp.Add(b); }
			foreach (var k in keysPressed) keysDown.Add(k);
			pressed.Clear();
			released.Clear();
			keysPressed.Clear();

			RunStarts();
			// FixedUpdate runs exactly once a frame and physics advances by the whole deltaTime,
			// whereas Unity runs FixedUpdate zero or more times a frame on a fixed timestep.
			SendAll("FixedUpdate");
			Physics2D.Step(Time.deltaTime);
			RunStarts();
			SendAll("Update");
			StepCoroutines();
			SendAll("LateUpdate");
			if (clickPending)
			{
				GUIPass(EventType.MouseDown);
				GUIPass(EventType.MouseUp);
			}
			if (typed.Length > 0) GUIPass(EventType.KeyDown);
			GUIPass(EventType.Repaint);

			FlushDestroys();
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.destroyed).ToList(); }

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (var child in go.transform.children.ToList())
				foreach (var o in Tree(child.gameObject)) yield return o;
		}

		internal static void LoadLevel(int level)
		{
			if (inFrame)
			{
				pendingLevel = level;
				return;
			}
			foreach (var go in objects.ToList().Where(o => !o.transform.root.gameObject.persistent)) DestroyNow(go);
			toDestroy.Clear();
			Application.loadedLevel = level;
			int first = objects.Count;
			building = true;
			try
			{
				Scenes[level]();
			}
			finally
			{
				building = false;
			}
			foreach (var go in objects.Skip(first).ToList()) Sync(go);
			foreach (var go in SceneObjects())
				foreach (var c in go.components.ToList().Where(c => c.enabledState)) Send(c, "OnLevelWasLoaded", level);
			if (!inFrame) FlushDestroys();
		}

		/// <summary>Wakes or sends OnEnable and OnDisable to the components of one object, as its state asks.</summary>
		internal static void Sync(GameObject go)
		{
			if (building || go.prefab || go.destroyed) return;
			bool active = go.activeInHierarchy;
			if (!active) StopCoroutines(c => c.owner.gameObject == go);
			foreach (var c in go.components.ToList())
			{
				if (c.destroyed) continue;
				if (active && !c.awoken)
				{
					c.awoken = true;
					Send(c, "Awake");
					if (c.destroyed) continue;
				}
				bool on = active && c.awoken && (!(c is Behaviour) || ((Behaviour)c).enabled);
				if (on && !c.enabledState)
				{
					c.enabledState = true;
					Send(c, "OnEnable");
				}
				else if (!on && c.enabledState)
				{
					c.enabledState = false;
					Send(c, "OnDisable");
				}
			}
		}

		internal static void SyncTree(GameObject go)
		{
			foreach (var o in Tree(go)) Sync(o);
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null) return;
			toDestroy.Add(obj);
			if (!inFrame && !building) FlushDestroys();
		}

		/// <summary>
		/// Objects and components get OnDisable but never OnDestroy, which Unity sends to each
		/// destroyed script.
		/// </summary>
		private static void FlushDestroys()
		{
			var list = toDestroy.ToList();
			toDestroy.Clear();
			foreach (var obj in list)
			{
				if (obj.destroyed) continue;
				var c = obj as Component;
				if (c == null)
				{
					DestroyNow((GameObject)obj);
					continue;
				}
				if (c.enabledState) Send(c, "OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		private static void DestroyNow(GameObject go)
		{
			var tree = Tree(go).ToList();
			foreach (var o in tree)
				foreach (var c in o.components.Where(c => c.enabledState).ToList())
				{
					c.enabledState = false;
					Send(c, "OnDisable");
				}
			go.transform.SetParentKeepLocal(null);
			foreach (var o in tree)
			{
				o.destroyed = true;
				foreach (var c in o.components) c.destroyed = true;
				objects.Remove(o);
			}
		}

		internal static Object Instantiate(Object original)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool wasBuilding = building;
			building = true;
			var clone = CloneTree(source, null, map);
			building = wasBuilding;
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = source.transform.position;
			foreach (var c in map.Values.OfType<MonoBehaviour>()) Remap(c, map);
			SyncTree(clone);
			return map[original];
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag };
			if (!source.activeSelf) go.SetActive(false);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.SetParentKeepLocal(parent);
			foreach (var c in source.components.Skip(1).Where(c => !c.destroyed))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				CopySerialized(c, copy);
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in source.transform.children.ToList()) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>Copies what Unity serializes, the public and [SerializeField] fields; the others keep their initial values.</summary>
		private static void CopySerialized(Component from, Component to)
		{
			for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
						field.SetValue(to, field.GetValue(from));
		}

		/// <summary>
		/// Only fields holding an Object or an Object array are pointed at the clone's
		/// counterparts, whereas Unity also remaps references inside serialized lists.
		/// </summary>
		private static void Remap(MonoBehaviour c, Dictionary<Object, Object> map)
		{
			for (var type = c.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var value = field.GetValue(c);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped))
					{
						field.SetValue(c, mapped);
					}
					else if (value is Object[] array && array.Any(o => o != null && map.ContainsKey(o)))
					{
						var copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy[i] != null && map.TryGetValue(copy[i], out mapped)) copy[i] = mapped;
						field.SetValue(c, copy);
					}
				}
			}
		}

		private static void RunStarts()
		{
			foreach (var go in SceneObjects())
				foreach (var c in go.components.ToList().Where(c => c.enabledState && !c.started && !c.destroyed))
				{
					c.started = true;
					Send(c, "Start");
				}
		}

		private static void SendAll(string message)
		{
			foreach (var go in SceneObjects())
				foreach (var c in go.components.ToList().Where(c => c.enabledState && c.started && !c.destroyed))
					Send(c, message);
		}

		/// <summary>
		/// No Layout event comes before each pass, as one does in Unity.
		/// </summary>
		private static void GUIPass(EventType type)
		{
			Event.current = new Event { type = type, mousePosition = pointer, character = typed };
			GUI.BeginPass();
			SendAll("OnGUI");
		}

		internal static void Record(string call, Rect rect, string content, string extra = "")
		{
			if (Event.current == null || Event.current.type != EventType.Repaint) return;
			var line = call + " " + GUI.ToScreen(rect) + " " + content + extra;
			if (GUI.color != Color.white) line += " color " + GUI.color;
			if (GUI.matrix.Angle != 0) line += " rotation " + GUI.matrix.Angle.ToString(CultureInfo.InvariantCulture);
			Drawn.Add(line);
		}

		/// <summary>Calls a message method of a component's class or its base classes, of any access level.</summary>
		internal static void Send(Component c, string message, object arg = null)
		{
			var type = c.GetType();
			var key = (type, message, arg != null);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (var t = type; t != null && method == null; t = t.BaseType)
				{
					var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == message && m.GetParameters().Length <= (arg == null ? 0 : 1));
					method = candidates.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
				}
				methods[key] = method;
			}
			if (method == null) return;
			try
			{
				method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				// The exception escapes and ends the rest of the frame, whereas Unity logs an
				// exception from a script message and goes on to the next.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static void SendObject(GameObject go, string message, object arg)
		{
			foreach (var c in go.components.ToList().Where(c => c.enabledState)) Send(c, message, arg);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		/// <summary>Stops the coroutines that which picks: they are skipped and then dropped at the next step.</summary>
		internal static void StopCoroutines(Func<Coroutine, bool> which)
		{
			foreach (var co in coroutines.Where(which)) co.done = true;
		}

		private static void Step(Coroutine co)
		{
			if (!co.routine.MoveNext())
			{
				co.done = true;
				return;
			}
			// Any yielded value other than WaitForSeconds waits one frame, so yielding a nested
			// coroutine does not wait for it to finish, as Unity does.
			var wait = co.routine.Current as WaitForSeconds;
			co.resumeFrame = frameCount + 1;
			co.resumeTime = wait == null ? 0 : Time.time + wait.seconds;
		}

		private static void StepCoroutines()
		{
			foreach (var co in coroutines.ToList())
			{
				if (co.owner.destroyed) co.done = true;
				else if (!co.done && frameCount >= co.resumeFrame && Time.time >= co.resumeTime) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// Always true here, whereas in the Unity editor it is false outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }

		public static void LoadLevel(int index) { Host.LoadLevel(index); }
		public static void Quit() { Host.Quit = true; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 600;

		/// <summary>
		/// The fullscreen flag is ignored and the size changes at once, whereas Unity applies a new
		/// resolution when the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum KeyCode
	{
		None, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		/// <summary>
		/// An unknown button name reads as not held, whereas Unity throws ArgumentException for a
		/// name not set up in its input settings.
		/// </summary>
		public static bool GetButton(string name) { return Host.buttonsHeld.Contains(name); }
		public static bool GetButtonDown(string name) { return Host.buttonsDown.Contains(name); }
		public static bool GetButtonUp(string name) { return Host.buttonsUp.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && Host.keysDown.Contains(key); }

		/// <summary>The pointer in pixels, with its origin at the bottom left.</summary>
		public static Vector3 mousePosition
		{
			get { return new Vector3(Host.pointer.x, Screen.height - Host.pointer.y); }
		}
	}
}
