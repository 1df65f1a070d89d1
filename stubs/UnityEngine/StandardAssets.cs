// Stand-in for the engine's standard assets the scripts use: cross-platform input (virtual axes),
// the car controller (drives its Rigidbody by the Vertical axis, no wheel physics) and the auto
// camera (holds its settings; nothing is rendered).
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager {
		static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

		public static bool AxisExists(string name) { return axes.ContainsKey(name); }
		public static void RegisterVirtualAxis(VirtualAxis axis) { axes[axis.name] = axis; }
		public static VirtualAxis VirtualAxisReference(string name) { return axes[name]; }
		// A registered virtual axis, else the input axis of that name.
		public static float GetAxis(string name) { return axes.TryGetValue(name, out VirtualAxis axis) ? axis.GetValue : Input.GetAxis(name); }

		internal static void Clear() { axes.Clear(); }

		public class VirtualAxis {
			public string name { get; private set; }
			public float GetValue { get; private set; }

			public VirtualAxis(string name) { this.name = name; }
			public void Update(float value) { GetValue = value; }
		}
	}
}

namespace UnityStandardAssets.Vehicles.Car {
	public class CarController : MonoBehaviour {
		public float m_SteerHelper, m_Downforce, m_BrakeTorque, m_SlipLimit, m_ReverseTorque;
		public float m_FullTorqueOverAllWheels, m_TractionControl, m_MaximumSteerAngle;
		public float m_Topspeed = 100f;

		// While Vertical is held the body goes Vertical x top speed (mph) along forward; the speed
		// never passes the top speed.
		void FixedUpdate() {
			Rigidbody body = GetComponent<Rigidbody>();
			float vertical = CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
			float top = m_Topspeed / 2.2369363f;
			if (vertical != 0f) {
				body.velocity = transform.forward * (vertical * top);
			}
			if (body.velocity.magnitude > top) {
				body.velocity = body.velocity.normalized * top;
			}
		}
	}
}

namespace UnityStandardAssets.Cameras {
	public class AutoCam : MonoBehaviour {
		public Transform m_Target;
		public bool m_FollowTilt;
		public float m_SpinTurnLimit, m_RollSpeed;
	}
}
