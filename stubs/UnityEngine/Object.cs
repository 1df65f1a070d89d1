// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour and the script attributes. Not the engine: it keeps the hierarchy and hands every
// engine call to Engine (Engine.cs), which runs the frames here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;

		public string name { get; set; }

		// Like the engine, a destroyed object counts as null.
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Compares references only, so a destroyed object does not equal null here. In Unity,
		/// Equals follows the same destroyed-counts-as-null rule as ==.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return id; }

		public static GameObject Instantiate(GameObject original) {
			return Engine.Clone(original, original.transform.position, original.transform.rotation);
		}
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			return Engine.Clone(original, position, rotation);
		}
		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }
		public static T FindObjectOfType<T>() where T : Object {
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object {
		/// <summary>
		/// Any string is accepted as the tag here, unlike Unity, which throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			Engine.Attach(this, new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (active == value) {
				return;
			}
			active = value;
			Engine.Sync(this);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponentsInChildren<T>() {
			return Engine.Hierarchy(this).SelectMany(o => o.components).OfType<T>().ToArray();
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(require.type) == null) {
					AddComponent(require.type);
				}
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			Engine.SetSerializedDefaults(component);
			Engine.Attach(this, component);
			Engine.Sync(this);
			return component;
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component {
		internal bool isEnabled = true;
		// Whether OnEnable was the last of OnEnable/OnDisable sent.
		internal bool notified;

		public bool enabled {
			get { return isEnabled; }
			set { isEnabled = value; Engine.Sync(owner); }
		}
		public bool isActiveAndEnabled { get { return isEnabled && owner.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.Schedule(this, methodName, time, repeatRate);
		}
		public void CancelInvoke() { Engine.CancelInvoke(this); }
		/// <summary>
		/// Returns nothing here, unlike Unity, whose StartCoroutine returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 local;
		Quaternion localTurn = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Quaternion localRotation { get { return localTurn; } set { localTurn = value.Normalized(); } }
		public Vector3 localEulerAngles {
			get { return localTurn.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}
		public Vector3 position {
			get { return parent == null ? local : parent.TransformPoint(local); }
			set { local = parent == null ? value : parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return parent == null ? localTurn : parent.rotation * localTurn; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }
		public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }
		public int childCount { get { return children.Count; } }

		// Setting the parent keeps the world pose.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				Engine.Sync(gameObject);
			}
		}

		public Transform GetChild(int index) { return children[index]; }
		public void Rotate(Vector3 eulers) { localRotation = localTurn * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		internal Vector3 TransformPoint(Vector3 point) {
			Vector3 inParent = local + localTurn * Vector3.Scale(localScale, point);
			return parent == null ? inParent : parent.TransformPoint(inParent);
		}
		internal Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 inParent = parent == null ? point : parent.InverseTransformPoint(point);
			Vector3 p = Quaternion.Inverse(localTurn) * (inParent - local);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public class ExecuteInEditMode : Attribute { }

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public class TextAreaAttribute : Attribute { }
}
