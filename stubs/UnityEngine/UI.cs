// Stand-in for the Unity engine's UI and event parts (UnityEngine.UI, UnityEngine.Events): the values
// a screen would show, kept as plain fields. Nothing is drawn.
using System;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public float fillAmount = 1f;
		public Sprite sprite;
	}

	/// <summary>A new value calls onValueChanged, as a drag on the slider does.</summary>
	public class Slider : Behaviour {
		float current;
		public readonly Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();

		public float value {
			get { return current; }
			set {
				if (current != value) {
					current = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>Listeners are wired by the host, as the inspector would.</summary>
	public class UnityEvent {
		UnityAction calls;

		public void AddListener(UnityAction call) { calls += call; }
		public void Invoke() { calls?.Invoke(); }
	}

	public class UnityEvent<T0> {
		UnityAction<T0> calls;

		public void AddListener(UnityAction<T0> call) { calls += call; }
		public void Invoke(T0 arg0) { calls?.Invoke(arg0); }
	}
}
