using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time, each from a reset engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest {
	protected GameTest() {
		Engine.Reset();
	}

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

	// A private [SerializeField], as the inspector sets it.
	protected static void Set(object target, string field, object value) {
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
