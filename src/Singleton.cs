using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	/// <summary>
	/// The T in the scene, else a new object named after T holding one.
	/// </summary>
	public static T Instance {
		get {
			T instance = FindObjectOfType<T>();
			if (instance == null) {
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
}
