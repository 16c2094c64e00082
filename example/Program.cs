// The start: the host's part of the engine. Builds the scenes (Scenes.cs), starts at MainMenu,
// runs the frame loop and passes on the player's typed input, one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Install();
		PlayerPrefs.FilePath = "game.prefs";
		PlayerPrefs.Load();
		Engine.LoadScene("MainMenu");
		Engine.Frame();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			if (w[0] == "quit") break;
			try { Command(w); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine("? " + line); }
		}
		PlayerPrefs.Save();
	}

	// A name may hold spaces ("Main Camera").
	static string Rest(string[] w) { return string.Join(" ", w, 1, w.Length - 1); }

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Runs one typed command; the input commands run a frame after the input.</summary>
	public static void Command(string[] w)
	{
		switch (w[0])
		{
			case "tap": Touch(Rest(w), true); Touch(Rest(w), false); break;
			case "down": Touch(Rest(w), true); break;
			case "up": Touch(Rest(w), false); break;
			case "wait": Engine.Wait(Number(w[1])); break;
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
				Engine.SetKey(key, true);
				Engine.Wait(Number(w[2]));
				Engine.SetKey(key, false);
				break;
			case "tilt": Engine.Tilt(new Vector3(Number(w[1]), 0f, -1f)); break;
			case "touch": Contact(w, "OnTriggerEnter"); break;
			case "leave": Contact(w, "OnTriggerExit"); break;
			case "hit": Contact(w, "OnCollisionEnter"); break;
			case "click": Engine.Click(Number(w[1]), Number(w[2])); Engine.Frame(); break;
			case "show": if (w.Length > 1) ShowObject(Rest(w)); else Show(); break;
			case "prefs":
				foreach (var p in PlayerPrefs.All.OrderBy(p => p.Key, StringComparer.Ordinal))
					Console.WriteLine(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
				break;
			default: throw new ArgumentException();
		}
	}

	// A touch reaches only an active object whose collider is enabled.
	static void Touch(string name, bool down)
	{
		GameObject go = GameObject.Find(name);
		ObserverCollider touched = go ? go.GetComponent<ObserverCollider>() : null;
		if (!Engine.Touchable(go) || !touched)
		{
			Console.WriteLine(name + ": nothing to touch");
			return;
		}
		Engine.Run(down ? touched.RaiseTouchDown : touched.RaiseTouchUp);
		Engine.Frame();
	}

	static void Contact(string[] w, string message)
	{
		GameObject a = Engine.FindAny(w[1]), b = Engine.FindAny(w[2]);
		if (!a || !b)
		{
			Console.WriteLine((a ? w[2] : w[1]) + ": not found");
			return;
		}
		// The engine sends no contact to or from an inactive object.
		if (!a.activeInHierarchy || !b.activeInHierarchy)
		{
			Console.WriteLine((a.activeInHierarchy ? w[2] : w[1]) + ": inactive");
			return;
		}
		Engine.Contact(a, b, message);
		Engine.Frame();
	}

	static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

	static void Show()
	{
		Console.WriteLine("scene: " + Engine.SceneName);
		foreach (GameObject go in Engine.Objects)
		{
			TextMesh text = go.GetComponent<TextMesh>();
			if (text && go.activeInHierarchy && text.text != "")
				Console.WriteLine(Path(go.transform) + ": " + text.text.Replace("\n", " "));
		}
	}

	static void ShowObject(string name)
	{
		GameObject go = Engine.FindAny(name);
		if (!go) { Console.WriteLine(name + ": not found"); return; }
		Transform t = go.transform;
		Console.WriteLine(Path(t) + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", position " + t.position
			+ ", rotation " + t.eulerAngles + ", scale " + t.localScale);
	}
}
