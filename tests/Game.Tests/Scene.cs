using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Application.Event;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Framework;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>A test's listener: keeps every event it hears.</summary>
	public class Heard<T> : MonoBehaviour, EventListener<T> where T : GameEvent
	{
		public readonly List<T> events = new List<T>();

		public void HandleEvent(T evt) { events.Add(evt); }
	}

	/// <summary>Builds scenes through the stand-in host, runs frames and reads the log.</summary>
	public static class Scene
	{
		/// <summary>Loads build as level 0 (more builders are levels 1, 2…) and runs frames.</summary>
		public static void Load(Action build, int frames = 1, params Action[] levels)
		{
			Host.Scenes.Clear();
			Host.Scenes.Add(build);
			Host.Scenes.AddRange(levels);
			Time.timeScale = 1;
			Host.Release("Jump");
			PlayerPrefs.DeleteAll();
			Application.LoadLevel(0);
			Run(frames);
		}

		public static void Run(int frames, float seconds = 1 / 60f)
		{
			for (int i = 0; i < frames; i++) Host.Frame(seconds);
		}

		public static T Add<T>(string name = null) where T : Component
		{
			return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
		}

		/// <summary>A body of the given size; a kinematic one stays where it is put.</summary>
		public static GameObject Body(string name, Vector2 position, Vector2 size, bool kinematic)
		{
			var go = new GameObject(name);
			go.transform.position = position;
			go.AddComponent<Rigidbody2D>().isKinematic = kinematic;
			go.AddComponent<BoxCollider2D>().size = size;
			return go;
		}

		/// <summary>A GUI object with a skin, placed from the top left in pixels.</summary>
		public static T Gui<T>(float width, float height, float x = 0, float y = 0) where T : GUIObject
		{
			var gui = Add<T>();
			gui.skin = new GUISkin();
			var t = gui.GetComponent<GUITransform>();
			t.positionMode = t.dimensionsMode = Mode.Pixels;
			t.userPosition = new Vector2(x, y);
			t.userDimensions = new Vector2(width, height);
			return gui;
		}

		public static Texture2D Tex(string name, int width = 100, int height = 50)
		{
			return new Texture2D(width, height) { name = name };
		}

		public static Sprite Sprite(string name, int width = 100, int height = 50)
		{
			return UnityEngine.Sprite.Create(Tex(name, width, height), new Rect(0, 0, width, height), Vector2.zero);
		}

		/// <summary>The names of a list's items, in order, as one string.</summary>
		public static string Names(ItemList list)
		{
			var names = "";
			for (var e = list.GetEnumerator(); e.MoveNext();) names += e.Current.GetName();
			return names;
		}

		/// <summary>What act writes to the log.</summary>
		public static string Log(Action act)
		{
			var old = Console.Out;
			var writer = new StringWriter();
			Console.SetOut(writer);
			try { act(); }
			finally { Console.SetOut(old); }
			return writer.ToString();
		}
	}
}
