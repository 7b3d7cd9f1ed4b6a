// The start: plays the engine's part. It hands the scene builder to the engine stand-in, loads scene
// 0, the main menu, then reads a player's actions from standard input, one a line, until it ends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Example
{
	public static void Main()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Engine.prefsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program", "PlayerPrefs");
		Engine.sceneBuilder = level => {
			string name = Scenes.Build(level);
			Console.WriteLine("scene " + level + " " + name);
			return name;
		};
		Engine.Load(0);
		Engine.Settle();
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Act(line);
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	/// <summary>One player's action, then frames until no load is pending.</summary>
	public static void Act(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0]) {
			case "click": Find(words[1]).SendMessage(words[2]); break;
			case "type": Find(words[1]).GetComponent<UILabel>().text = string.Join(" ", words.Skip(2)); break;
			case "slide": Find(words[1]).GetComponent<UISlider>().value = Number(words[2]); break;
			case "press": Find(words[1]).SendMessage("OnPress", true); break;
			case "release": Find(words[1]).SendMessage("OnPress", false); break;
			case "key":
				if (words[1] != "escape") throw new ArgumentException("no key " + words[1]);
				Engine.Press(KeyCode.Escape);
				break;
			case "hit": Hit(Find(words[1])); break;
			case "drive":
				GameObject car = Car();
				car.GetComponent<Drivetrain>().gear = int.Parse(words[1]);
				car.GetComponent<Drivetrain>().rpm = Number(words[2]);
				car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, Number(words[3]));
				break;
			case "wait":
				for (int i = (int)Math.Round(Number(words[1]) / Time.deltaTime); i > 0; i--) Engine.Frame();
				Engine.Settle();
				return;
			case "show": Show(words.Length > 1 ? new[] { Find(words[1]) } : Engine.Objects.ToArray()); return;
			case "prefs":
				foreach (KeyValuePair<string, object> pref in Engine.Prefs) Console.WriteLine(pref.Key + " = " + pref.Value);
				return;
			default: throw new ArgumentException("no action " + words[0]);
		}
		Engine.Frame();
		Engine.Settle();
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	public static GameObject Find(string name)
	{
		return Engine.Objects.FirstOrDefault(go => go.name == name) ?? throw new ArgumentException("no object " + name);
	}

	static GameObject Car()
	{
		return GameObject.FindGameObjectWithTag("Car") ?? throw new ArgumentException("no car in this scene");
	}

	/// <summary>The car drives into the object's trigger, which counts only while its collider is on.</summary>
	static void Hit(GameObject target)
	{
		Collider trigger = target.GetComponent<Collider>();
		if (!target.activeInHierarchy || trigger == null || !trigger.enabled) throw new ArgumentException(target.name + " has no trigger on");
		target.SendMessage("OnTriggerEnter", Car().GetComponent<Collider>());
	}

	static void Show(GameObject[] objects)
	{
		foreach (GameObject go in objects) {
			Console.WriteLine(go.name + (go.activeInHierarchy ? " (active)" : " (closed)"));
			foreach (Component c in go.GetComponents<Component>())
				Console.WriteLine("  " + c.GetType().Name + string.Concat(from f in c.GetType().GetFields() let v = Text(f.GetValue(c)) where v != null select " " + f.Name + "=" + v));
		}
	}

	/// <summary>A value as show prints it; null for what it leaves out: objects and scripts, shown on their own.</summary>
	static string Text(object value)
	{
		if (value is GameObject || value is Component || value is GameObject[] || value is Component[]) return null;
		if (value is UnityEngine.Object o) return o.name;
		if (value is string s) return "\"" + s + "\"";
		if (value is IEnumerable items) return "[" + string.Join(", ", items.Cast<object>().Select(Text)) + "]";
		return value?.ToString();
	}
}
