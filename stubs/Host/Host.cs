// Stand-in for the engine's player program: it starts the game in its first scene, runs frames at
// 60 a second of game time and feeds touches, clicks, keys and the mouse from commands read one a
// line from standard input. It prints each scene loaded, URL opened, log line, plug-in report and
// changed GUIText as they happen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	private static readonly Dictionary<GUIText, string> texts = new Dictionary<GUIText, string>();

	public static void Main(string[] args)
	{
		Start(args.Contains("--editor"));
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	/// <summary>Boots the engine stand-in, as the phone or as the editor, in the first scene.</summary>
	public static void Start(bool editor)
	{
		texts.Clear();
		Runtime.Boot(editor, Scenes.Get);
		Runtime.Load("banner");
	}

	/// <summary>Runs one command; see the README for the list.</summary>
	public static void Run(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		string rest = line.Trim().Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "wait":
				Frames((int)Math.Round(Number(w[1]) * 60));
				break;
			case "tap":
				GameObject target = GameObject.Find(rest);
				if (target == null || target.guiTexture == null) { Console.WriteLine("no texture named " + rest); return; }
				Vector2 centre = target.guiTexture.GetScreenRect().center;
				Touch(centre, centre);
				break;
			case "touch":
				Vector2 point = new Vector2(Number(w[1]), Number(w[2]));
				Touch(point, point);
				break;
			case "swipe":
				Touch(new Vector2(Number(w[1]), Number(w[2])), new Vector2(Number(w[3]), Number(w[4])));
				break;
			case "click":
				Click(w.Length == 3 && IsNumber(w[1]) && IsNumber(w[2]) ? new Vector2(Number(w[1]), Number(w[2])) : ButtonCentre(rest));
				break;
			case "key":
				Runtime.KeysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), rest));
				Frames(1);
				break;
			case "mouse":
				Mouse(rest);
				break;
			case "load":
				Runtime.Load(rest);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command " + w[0]);
				break;
		}
	}

	private static bool IsNumber(string s) { float f; return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f); }

	private static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Runtime.Frame();
			PrintChangedTexts();
		}
	}

	/// <summary>A touch begins at from, moves over three frames, and ends at to.</summary>
	private static void Touch(Vector2 from, Vector2 to)
	{
		Runtime.Touches = new[] { new UnityEngine.Touch { position = from, phase = TouchPhase.Began } };
		Frames(1);
		if (from.x != to.x || from.y != to.y)
			for (int i = 1; i <= 3; i++)
			{
				Runtime.Touches = new[] { new UnityEngine.Touch { position = from + (to - from) * (i / 4f), phase = TouchPhase.Moved } };
				Frames(1);
			}
		Runtime.Touches = new[] { new UnityEngine.Touch { position = to, phase = TouchPhase.Ended } };
		Frames(1);
	}

	private static Vector2? ButtonCentre(string text)
	{
		Drawn button = Runtime.Drawn.FirstOrDefault(d => d.kind == "button" && d.text == text);
		if (button == null) Console.WriteLine("no button \"" + text + "\" drawn");
		return button == null ? (Vector2?)null : button.rect.center;
	}

	/// <summary>A click in the next frame at pixels from the top left, and a frame to redraw.</summary>
	private static void Click(Vector2? point)
	{
		if (point == null) return;
		Runtime.Click = point;
		Frames(2);
	}

	/// <summary>The mouse goes down on the object in one frame and up in the next: on its texture,
	/// or on its box as the main camera (unrotated) sees it.</summary>
	private static void Mouse(string name)
	{
		GameObject target = GameObject.Find(name);
		Vector2 point;
		if (target != null && target.guiTexture != null)
			point = target.guiTexture.GetScreenRect().center;
		else if (target != null && Camera.main != null)
		{
			Vector3 d = target.transform.position - Camera.main.transform.position;
			point = new Vector2(Screen.width / 2f + d.x / d.z * Camera.main.Focal, Screen.height / 2f + d.y / d.z * Camera.main.Focal);
		}
		else { Console.WriteLine("no object named " + name); return; }
		Runtime.Mouse(point, true);
		Frames(1);
		Runtime.Mouse(point, false);
		Frames(1);
	}

	private static void Show()
	{
		Console.WriteLine("scene " + Runtime.LoadedLevel);
		foreach (GUITexture t in UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>().Where(t => t.enabled))
			Console.WriteLine("  texture " + t.name + " " + t.GetScreenRect() + (t.texture != null ? " " + t.texture.name : ""));
		foreach (GUIText t in UnityEngine.Object.FindObjectsOfType(typeof(GUIText)).Cast<GUIText>().Where(t => t.enabled))
			Console.WriteLine("  text " + t.name + " \"" + t.text.Replace("\n", " | ") + "\"");
		foreach (Drawn d in Runtime.Drawn)
			Console.WriteLine("  " + d);
	}

	private static void PrintChangedTexts()
	{
		foreach (GUIText t in UnityEngine.Object.FindObjectsOfType(typeof(GUIText)).Cast<GUIText>())
		{
			string last;
			if (!texts.TryGetValue(t, out last)) last = "";
			if (t.text != last) Console.WriteLine(t.name + ": " + t.text.Replace("\n", " | "));
			texts[t] = t.text;
		}
	}
}
