// Shared set-up for the tests: each test starts from a reset engine stand-in and reset game
// statics, loads the example's scenes and drives them with the player's typed input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected readonly List<string> Log = new List<string>();
	static Dictionary<FieldInfo, object> initial;

	// The game dictionary is changed in place, so it is kept as a copy.
	static object Copy(object value) { return value is Dictionary<string, string> d ? new Dictionary<string, string>(d) : value; }

	protected GameTest()
	{
		if (!Engine.Scenes.ContainsKey("GamePlay")) Scenes.Install();
		Engine.Reset();
		Engine.Output = Log.Add;
		// The game's statics go back to their values before the first test.
		if (initial == null)
			initial = typeof(carscript).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => Copy(f.GetValue(null)));
		foreach (var field in initial) field.Key.SetValue(null, Copy(field.Value));
	}

	/// <summary>Typed commands, one a line, as the example reads them.</summary>
	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) Program.Command(line.Split(' '));
	}

	/// <summary>Loads a scene and runs its first frame.</summary>
	protected static void Load(string scene)
	{
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	/// <summary>GamePlay with that truck and cash, after the 4.2 s intro.</summary>
	protected static void Play(int truck = 0, int cash = 500)
	{
		PlayerPrefs.SetInt("selectedtank", truck);
		PlayerPrefs.SetInt("totalcash", cash);
		Load("GamePlay");
		Do("wait 4.3");
	}

	protected static GameObject Find(string name) { return Engine.FindAny(name); }
	protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<TextMesh>(name).text; }
	protected static GameObject Truck { get { return GameObject.Find("playertruck"); } }
	protected static GameObject[] Active(string name) { return Engine.Objects.Where(o => o.name == name && o.activeInHierarchy).ToArray(); }
}
