// Stand-in for the Unity engine's parts the scripts call: saved prefs, physics bodies and box
// colliders (no gravity, no collision response), animator, audio (no sound), particles, input,
// screenshots, application, quality, log, coroutine waits and sprites. Plain placeholders: nothing is
// drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	/// <summary>Kept in memory; an unset key, or one of another type, gives the default.</summary>
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Physics {
		internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		internal static (int, int) Pair(int a, int b) { return a < b ? (a, b) : (b, a); }
		public static void IgnoreLayerCollision(int layer1, int layer2) { ignored.Add(Pair(layer1, layer2)); }
	}

	public enum ForceMode { VelocityChange }

	public class Rigidbody : Component {
		bool kinematic;
		public Vector3 velocity;
		public bool freezeRotation;

		public bool isKinematic {
			get { return kinematic; }
			set { kinematic = value; if (value) { velocity = Vector3.zero; } }
		}
		public void AddForce(Vector3 force, ForceMode mode) {
			if (!kinematic) {
				velocity += force;
			}
		}

		// The velocity of the body an object moves with: its own, else its nearest parent's.
		internal static Vector3 Of(GameObject o) {
			for (Transform t = o.transform; t != null; t = t.parent) {
				Rigidbody body = t.GetComponent<Rigidbody>();
				if (body != null) {
					return body.velocity;
				}
			}
			return Vector3.zero;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// Boxes scaled by lossyScale at the transform's position; rotation is ignored.
		internal bool Overlaps(BoxCollider other, out Vector3 middle) {
			Vector3 a = transform.position + Vector3.Scale(center, transform.lossyScale), ha = Half();
			Vector3 b = other.transform.position + Vector3.Scale(other.center, other.transform.lossyScale), hb = other.Half();
			Vector3 low = new Vector3(Math.Max(a.x - ha.x, b.x - hb.x), Math.Max(a.y - ha.y, b.y - hb.y), Math.Max(a.z - ha.z, b.z - hb.z));
			Vector3 high = new Vector3(Math.Min(a.x + ha.x, b.x + hb.x), Math.Min(a.y + ha.y, b.y + hb.y), Math.Min(a.z + ha.z, b.z + hb.z));
			middle = (low + high) * 0.5f;
			return low.x < high.x && low.y < high.y && low.z < high.z;
		}
		Vector3 Half() {
			Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
		}
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public readonly GameObject gameObject;
		public readonly Vector3 relativeVelocity;
		public readonly ContactPoint[] contacts;

		internal Collision(GameObject other, Vector3 relativeVelocity, Vector3 point) {
			gameObject = other;
			this.relativeVelocity = relativeVelocity;
			contacts = new[] { new ContactPoint { point = point } };
		}
	}

	/// <summary>Keeps its triggers and bools; no animation plays.</summary>
	public class Animator : Behaviour {
		readonly HashSet<string> triggers = new HashSet<string>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		public void SetBool(string name, bool value) { bools[name] = value; }
		/// <summary>Host side: whether the trigger is set.</summary>
		public bool HasTrigger(string name) { return triggers.Contains(name); }
	}

	public class AudioClip : Object {
		public float length;
	}

	/// <summary>No sound: Play keeps isPlaying true for the clip's length of game time.</summary>
	public class AudioSource : Behaviour {
		double playingUntil = -1;
		public float volume = 1f;
		public AudioClip clip;

		public bool isPlaying { get { return clip != null && Engine.time < playingUntil; } }
		public void Play() {
			if (clip != null && isActiveAndEnabled) {
				playingUntil = Engine.time + clip.length;
			}
		}
		public void PlayOneShot(AudioClip oneShot) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public struct ParticleCollisionEvent {
		public Component colliderComponent;
	}

	/// <summary>Keeps the collision events the host reports; nothing is emitted.</summary>
	public class ParticleSystem : Component {
		readonly Dictionary<GameObject, List<ParticleCollisionEvent>> collisions = new Dictionary<GameObject, List<ParticleCollisionEvent>>();
		public float startSize = 1f;
		public bool isPlaying { get; private set; } = true;

		public void Stop() { isPlaying = false; }
		public int GetCollisionEvents(GameObject other, List<ParticleCollisionEvent> events) {
			events.Clear();
			if (collisions.TryGetValue(other, out List<ParticleCollisionEvent> hits)) {
				events.AddRange(hits);
			}
			return events.Count;
		}
		/// <summary>Host side: particles hit these colliders of other.</summary>
		public void Collide(GameObject other, params Component[] hit) {
			collisions[other] = hit.Select(c => new ParticleCollisionEvent { colliderComponent = c }).ToList();
			Engine.SendToObject(gameObject, "OnParticleCollision", other);
		}
	}

	public enum KeyCode { Escape, F, N, R, F9 }

	/// <summary>Keys and axes are set by the host; a pressed key is down for the next frame.</summary>
	public static class Input {
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode key) && GetKeyDown(key); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

		public static void PressKey(KeyCode key) { pressed.Add(key); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void BeginFrame() {
			down.UnionWith(pressed);
			pressed.Clear();
		}
		internal static void EndFrame() { down.Clear(); }
		internal static void Clear() {
			pressed.Clear();
			down.Clear();
			axes.Clear();
		}
	}

	public static class ScreenCapture {
		// A blank 1x1 placeholder image; nothing is rendered here.
		public static void CaptureScreenshot(string filename) {
			File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYGAAAAAEAAH2FzhVAAAAAElFTkSuQmCC"));
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>Host side: Quit was called; the host stops.</summary>
		public static bool quitRequested;

		public static void Quit() { quitRequested = true; }
	}

	public static class QualitySettings {
		static int level;

		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Sprite : Object { }
}
