using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

// The game keeps its state in static fields, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh: every static field of the game and of the engine back to its
// first value (a fresh one where it holds a collection or a skin), a new data folder, the example's
// level list, then the level.
static class Game
{
	static Dictionary<FieldInfo, object> first;

	public static void Start(int level)
	{
		if (first == null)
		{
			first = new Dictionary<FieldInfo, object>();
			foreach (Assembly a in new[] { typeof(engine).Assembly, typeof(Host).Assembly })
				foreach (Type t in a.GetTypes())
					if (!t.IsGenericTypeDefinition)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
							if (!f.IsLiteral && !f.IsInitOnly) first[f] = f.GetValue(null) is Array x ? x.Clone() : f.GetValue(null);
		}
		foreach (KeyValuePair<FieldInfo, object> p in first)
		{
			object v = p.Value;
			Type type = v?.GetType();
			if (v is Array array) v = array.Clone();
			else if (v != null && !type.IsValueType && type != typeof(string) && type.GetConstructor(Type.EmptyTypes) != null) v = Activator.CreateInstance(type);
			p.Key.SetValue(null, v);
		}
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "truck-" + Guid.NewGuid());
		Levels.Register();
		Host.Load(level);
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Play.Command(c);
	}

	// Into the city through the garage, as the player goes, after the given commands in the garage.
	public static void City(params string[] garage)
	{
		Start(1);
		Do("wait 2");
		Do(garage);
		Do("press Let's go!", "wait 260");
	}

	public static string Screen() => Play.Show();
	public static string[] Lines(string file) => File(file).Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

	// What the commands wrote to the console.
	public static string Output(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { Do(commands); }
		finally { Console.SetOut(console); }
		return w.ToString();
	}
	public static string File(string name) => System.IO.File.ReadAllText(Path.Combine(Application.persistentDataPath, name));
	public static GameObject Car() => GameObject.FindGameObjectWithTag("Player");
	public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>()[0];
	// The city's point at x, y, z from the start of a new save.
	public static string At(float x, float y, float z) => FormattableString.Invariant($"move {Levels.start.x + x} {y} {Levels.start.z + z}");
}
