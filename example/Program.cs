// The host's part: starts the game on "LevelSelection" and feeds it the player's typed input, one
// command a line, printing the log lines that come of each.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Start()
	{
		Scenes.Register();
		Application.LoadLevel("LevelSelection");
		Time.Frame();
	}

	public static void Run(string line)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		try
		{
			switch (words[0])
			{
				case "pref": PlayerPrefs.SetInt(words[1], int.Parse(words[2])); break;
				case "wait": Time.Run(Number(words[1])); break;
				case "tap": Tap(words[1]); break;
				case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); Time.Frame(); break;
				case "drag": Input.Drag(new Vector2(Number(words[1]), Number(words[2]))); Time.Frame(); break;
				case "look": Input.MoveMouse(new Vector2(Number(words[1]), Number(words[2]))); Time.Frame(); break;
				case "send": Send(words[1], words[2]); break;
				case "show": Show(); break;
				default: Console.WriteLine("commands: pref KEY VALUE, wait SECONDS, tap NAME, key escape, drag DX DY, look DX DY, send OBJECT METHOD, show"); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			Console.WriteLine("cannot read \"" + line + "\": " + e.Message);
		}
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>Clicks where the object shows on screen, seen by the nearest camera that has it in view.</summary>
	static void Tap(string name)
	{
		GameObject target = GameObject.Find(name);
		if (!target)
		{
			Console.WriteLine("no active object named " + name);
			return;
		}
		Vector3 point = Vector3.zero;
		float nearest = float.MaxValue;
		foreach (GameObject g in GameObject.sceneObjects)
		{
			Camera camera = g.GetComponent<Camera>();
			if (camera == null || !g.activeInHierarchy)
				continue;
			Vector3 p = camera.WorldToScreenPoint(target.transform.position);
			if (p.z > 0 && p.z < nearest && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height)
			{
				point = new Vector3(p.x, p.y, 0);
				nearest = p.z;
			}
		}
		if (nearest == float.MaxValue)
		{
			Console.WriteLine(name + " is off screen");
			return;
		}
		Input.Click(point);
		Time.Frame();
	}

	/// <summary>Does what a scene's button does: SendMessage to the object, then a frame.</summary>
	static void Send(string name, string method)
	{
		GameObject target = GameObject.Find(name);
		if (!target)
		{
			Console.WriteLine("no active object named " + name);
			return;
		}
		target.SendMessage(method);
		Time.Frame();
	}

	/// <summary>Each active object, with its position and the text it shows.</summary>
	static void Show()
	{
		Console.WriteLine("[" + Application.loadedLevelName + "]");
		foreach (GameObject g in GameObject.sceneObjects)
			if (g.transform.parent == null)
				Show(g.transform, "");
	}

	static void Show(Transform t, string indent)
	{
		if (!t.gameObject.activeSelf)
			return;
		TextMesh text = t.GetComponent<TextMesh>();
		Console.WriteLine(indent + t.name + " " + t.position + (text != null ? " \"" + text.text + "\"" : ""));
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), indent + "  ");
	}
}
