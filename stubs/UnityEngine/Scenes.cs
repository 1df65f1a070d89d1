// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement). There are no scene
// files: the host registers each scene by build index and name with a method that builds its
// objects in code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
		public int buildIndex;
	}

	public static class SceneManager {
		static readonly Dictionary<Scene, Action> scenes = new Dictionary<Scene, Action>();
		static Scene active = new Scene { buildIndex = -1 };

		/// <summary>Host side: adds a scene to the build.</summary>
		public static void Register(int buildIndex, string name, Action build) {
			scenes[new Scene { name = name, buildIndex = buildIndex }] = build;
		}

		public static void LoadScene(int sceneBuildIndex) { Load(s => s.buildIndex == sceneBuildIndex, "build index " + sceneBuildIndex); }
		public static void LoadScene(string sceneName) { Load(s => s.name == sceneName, sceneName); }
		public static Scene GetActiveScene() { return active; }

		// The current scene's objects go and the new one is built, at the end of the frame.
		static void Load(Func<Scene, bool> wanted, string what) {
			if (!scenes.Keys.Any(wanted)) {
				Debug.LogError("Scene " + what + " couldn't be loaded because it is not in the build");
				return;
			}
			Scene scene = scenes.Keys.First(wanted);
			Engine.RequestLoad(() => {
				active = scene;
				scenes[scene]();
			});
		}

		internal static void Clear() {
			scenes.Clear();
			active = new Scene { buildIndex = -1 };
		}
	}
}
