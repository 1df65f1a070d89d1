using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time, each from a reset engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest {
	protected GameTest() {
		Engine.Reset();
		Scenes.Register();
	}

	// Loads one of the example's scenes and runs its first frame.
	protected static void Open(int scene) {
		SceneManager.LoadScene(scene);
		Engine.Step();
	}

	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	protected static GameObject Named(string name) { return Engine.Objects.First(o => o.name == name); }
	protected static string Shown(string name) { return Named(name).GetComponent<Text>().text; }
	protected static bool Active(string name) { return Named(name).activeInHierarchy; }

	// Builds objects as a scene load does: OnEnable runs once all of them are wired.
	protected static void Build(Action build) {
		SceneManager.Register(99, "Test", build);
		SceneManager.LoadScene(99);
	}

	protected static T Add<T>(string name, Vector3 position = default) where T : Component {
		GameObject o = new GameObject(name);
		o.transform.position = position;
		return o.AddComponent<T>();
	}

	// A private field, as the inspector or the engine holds it.
	protected static object Get(object target, string field) {
		return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}
	protected static void Set(object target, string field, object value) {
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
