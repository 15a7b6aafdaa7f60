using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Application.Event;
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
