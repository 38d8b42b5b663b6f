// Stand-in for the Unity engine (UnityEngine): game time and the frame loop, input, the screen,
// saved settings, scene loading and the log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		const float frameTime = 1f / 60;
		static double elapsed;

		/// <summary>The frame time times timeScale.</summary>
		public static float deltaTime { get; private set; }
		public static float timeScale = 1;
		/// <summary>Game time: the sum of the frames' deltaTime.</summary>
		public static float time { get { return (float)elapsed; } }
		internal static int frameCount;

		/// <summary>
		/// (host) One frame: Start and Update of the scene's scripts, their coroutines, the timed
		/// destroys that are due, then a level load that was asked for during it.
		/// </summary>
		public static void Frame()
		{
			frameCount++;
			deltaTime = frameTime * timeScale;
			elapsed += deltaTime;
			List<MonoBehaviour> live = GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.gameObject.activeInHierarchy && !b.destroyed)
				{
					b.started = true;
					b.Call("Start");
				}
			foreach (MonoBehaviour b in live)
				if (b.started && b.gameObject.activeInHierarchy && !b.destroyed)
					b.Call("Update");
			foreach (MonoBehaviour b in live)
				if (b.gameObject.activeInHierarchy && !b.destroyed)
					b.RunCoroutines();
			foreach (KeyValuePair<Object, float> d in GameObject.destroys.Where(d => d.Value <= time).ToList())
			{
				GameObject.destroys.Remove(d);
				GameObject g = d.Key as GameObject;
				if (g != null)
					g.DestroyNow();
				else if (d.Key)
					((Component)d.Key).gameObject.RemoveComponent((Component)d.Key);
			}
			Input.Clear();
			Application.FinishLoad();
		}

		/// <summary>(host) Runs frames for that many seconds.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frameTime); i++)
				Frame();
		}
	}

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public Vector2 deltaPosition;
	}

	/// <summary>Each input that the host gives is seen during the next frame only.</summary>
	public static class Input
	{
		static KeyCode? key;
		static bool click;
		static Vector2? drag;
		static Vector2 mouseMove;

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return drag == null ? 0 : 1; } }

		public static bool GetKeyDown(KeyCode code) { return key == code; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && click; }
		public static Touch GetTouch(int index) { return new Touch { deltaPosition = drag.Value }; }

		public static float GetAxis(string axisName)
		{
			return axisName == "Mouse X" ? mouseMove.x : axisName == "Mouse Y" ? mouseMove.y : 0;
		}

		/// <summary>(host) A key press.</summary>
		public static void PressKey(KeyCode code) { key = code; }

		/// <summary>(host) A click at a screen point.</summary>
		public static void Click(Vector3 screenPoint)
		{
			click = true;
			mousePosition = screenPoint;
		}

		/// <summary>(host) A finger dragged by delta.</summary>
		public static void Drag(Vector2 delta) { drag = delta; }

		/// <summary>(host) The mouse moved by delta, in axis units.</summary>
		public static void MoveMouse(Vector2 delta) { mouseMove = delta; }

		internal static void Clear()
		{
			key = null;
			click = false;
			drag = null;
			mouseMove = new Vector2(0, 0);
		}
	}

	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	/// <summary>Saved integers, kept in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Application
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string requested;

		public static string loadedLevelName { get; private set; }

		/// <summary>At the end of the frame the scene is destroyed and the named one is built.</summary>
		public static void LoadLevel(string name) { requested = name; }

		/// <summary>(host) The builder of the scene of that name.</summary>
		public static void Register(string name, Action builder) { builders[name] = builder; }

		internal static void FinishLoad()
		{
			string name = requested;
			requested = null;
			if (name == null)
				return;
			Action build;
			if (!builders.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' is not in this build");
				return;
			}
			foreach (GameObject g in GameObject.scene.Where(g => g.transform.parent == null).ToList())
				g.DestroyNow();
			GameObject.destroys.Clear();
			loadedLevelName = name;
			build();
		}
	}

	public static class Debug
	{
		static string last;

		public static void Log(object message) { Print(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Print("Error: " + message); }

		/// <summary>Draws nothing: there is no renderer.</summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		/// <summary>A line on standard output, unless it repeats the one just printed.</summary>
		static void Print(string line)
		{
			if (line == last)
				return;
			last = line;
			Console.WriteLine(line);
		}
	}
}
