// Plays the engine's host part: registers the game's scenes, loads the first, steps frames and
// reads the player's input from standard input, one command a line (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
SceneManager.LoadScene(0);
Engine.Run(0.1f);
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try {
		switch (words.FirstOrDefault()) {
		case null: break;
		case "click": Click(words[1], words.Skip(2).ToArray()); break;
		case "slide": Named(words[1]).GetComponent<Slider>().value = Number(words[2]); break;
		case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1], true)); Engine.Step(); break;
		case "axis": Input.SetAxis(string.Join(" ", words[1..^1]), Number(words[^1])); break;
		case "wait": Engine.Run(Number(words[1])); break;
		case "show": Show(); break;
		default: throw new ArgumentException("unknown command: " + words[0]);
		}
	} catch (Exception e) when (e is not OutOfMemoryException) {
		Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
	}
}

static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

static GameObject Named(string name) {
	return Engine.Objects.OrderBy(o => !o.activeInHierarchy).FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object named " + name);
}

// As a UI button does: a public method of the first active component of that type.
static void Click(string target, string[] args) {
	string[] parts = target.Split('.');
	Type type = typeof(GameController).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0]) ?? throw new ArgumentException("no script named " + parts[0]);
	Component component = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null)
		?? throw new ArgumentException("no active " + parts[0]);
	MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == args.Length)
		?? throw new ArgumentException("no method " + target + " taking " + args.Length + " arguments");
	object[] values = method.GetParameters().Select((p, i) =>
		p.ParameterType == typeof(GameObject) ? Named(args[i])
		: typeof(Component).IsAssignableFrom(p.ParameterType) ? Named(args[i]).GetComponent(p.ParameterType)
		: Convert.ChangeType(Number(args[i]), p.ParameterType)).ToArray();
	method.Invoke(component, values);
}

// What the screen would show: each active object holding a text, an image or a slider.
static void Show() {
	Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
	foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy)) {
		Text text = o.GetComponent<Text>();
		Image image = o.GetComponent<Image>();
		Slider slider = o.GetComponent<Slider>();
		if (text != null) {
			Console.WriteLine("  " + o.name + ": " + text.text);
		} else if (image != null) {
			Console.WriteLine("  " + o.name + ": fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + (image.sprite ? " " + image.sprite.name : ""));
		} else if (slider != null) {
			Console.WriteLine("  " + o.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
		}
	}
}
