/*
 * Each LateUpdate, while isBike is set and the bike is not on a ramp, reads the horizontal input
 * axis. It slides a camera pivot sideways and leans mainBike around its local Z axis, replacing
 * only the Z Euler angle and keeping X and Y. Start picks the mode from the "Control" preference.
 * Tilt mode scales the lean with the axis, and the other mode uses fixed targets. A bikeSpeed of
 * 80 or more selects larger angles or faster blending. isTiltOn is static, so every instance
 * shares it and the last Start to run sets it.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class MoveBasedOnHorizontal : MonoBehaviour {
	/// <summary>
	/// Shared across all instances; only Start writes it here.
	/// </summary>
	public static bool isTiltOn = false;
	public Vector3 originalPosition;
	public GameObject mainBike;
	/// <summary>
	/// While true, LateUpdate leaves the pivot and bike untouched.
	/// </summary>
	public bool isBikeOnRamp;
	private float currentH;
	public GameObject pivotOfCam;
	public Quaternion originalRotation;
	public GameController gameController;
	public bool isBike;
	// Use this for initialization
	void Start () {
		originalPosition = gameObject.transform.localPosition;
		originalRotation = mainBike.transform.localRotation;
		isBikeOnRamp = false;

		// Stored values 1, 2 and 3 turn tilt off; any other value, including the 0 GetInt returns
		// for a missing key, turns it on.
		if (PlayerPrefs.GetInt ("Control") == 1) {
			isTiltOn = false;
		} else if (PlayerPrefs.GetInt ("Control") == 2) {
			isTiltOn = false;
		} else if (PlayerPrefs.GetInt ("Control") == 3) {
			isTiltOn = false;
		} else {
			isTiltOn = true;
		}
	}

	void LateUpdate () {
		if (!isBikeOnRamp && isBike) {
			var h = CrossPlatformInputManager.GetAxis ("Horizontal");

			if (isTiltOn == true) {
				if (h < 0) {
					// The pivot's X heads toward the raw axis value, moving at most 1.8 units per
					// second.
					pivotOfCam.transform.localPosition = Vector3.MoveTowards (pivotOfCam.transform.localPosition, new Vector3 (h, pivotOfCam.transform.localPosition.y, pivotOfCam.transform.localPosition.z), Time.deltaTime * 1.8f);

					// Tripling saturates the lean at a third of full input: h = -0.2 gives -0.6
					// and a 21 degree lean, while h = -0.5 gives -1.5, which is clamped to -1 for
					// 35 degrees.
					h *= 3;

					if (h < -1) {
						h = -1;
					}

					if (gameController.bikeSpeed < 80f) {
						// Slerp with Time.deltaTime * 5 covers a fraction of the remaining angle
						// each frame, so the lean eases in rather than turning at a fixed rate.
						var deltaRotation = Quaternion.Euler (mainBike.transform.localRotation.eulerAngles.x, mainBike.transform.localRotation.eulerAngles.y, -h * 35);
						mainBike.transform.localRotation = Quaternion.Slerp (mainBike.transform.localRotation, deltaRotation, Time.deltaTime * 5);
					} else {
						var deltaRotation = Quaternion.Euler (mainBike.transform.localRotation.eulerAngles.x, mainBike.transform.localRotation.eulerAngles.y, -h * 45);
						mainBike.transform.localRotation = Quaternion.Slerp (mainBike.transform.localRotation, deltaRotation, Time.deltaTime * 5);
					}

				} else if (h > 0) {
					pivotOfCam.transform.localPosition = Vector3.MoveTowards (pivotOfCam.transform.localPosition, new Vector3 (h, pivotOfCam.transform.localPosition.y, pivotOfCam.transform.localPosition.z), Time.deltaTime * 1.8f);

					h *= 3;

					if (h > 1) {
						h = 1;
					}

					if (gameController.bikeSpeed < 80f) {
						// Mirrors the left branch: h = 0.2 becomes 0.6 and targets -21 degrees.
						var deltaRotation = Quaternion.Euler (mainBike.transform.localRotation.eulerAngles.x, mainBike.transform.localRotation.eulerAngles.y, h * -35);
						mainBike.transform.localRotation = Quaternion.Slerp (mainBike.transform.localRotation, deltaRotation, Time.deltaTime * 5);
					} else {
						var deltaRotation = Quaternion.Euler (mainBike.transform.localRotation.eulerAngles.x, mainBike.transform.localRotation.eulerAngles.y, h * -45);
						mainBike.transform.localRotation = Quaternion.Slerp (mainBike.transform.localRotation, deltaRotation, Time.deltaTime * 5);
					}

				} else {
					// With no input, the pivot recentres at only 0.2 units per second, much slower
					// than it moves out.
					pivotOfCam.transform.localPosition = Vector3.MoveTowards (pivotOfCam.transform.localPosition, new Vector3 (0f, pivotOfCam.transform.localPosition.y, pivotOfCam.transform.localPosition.z), Time.deltaTime * 0.2f);

					var standardRotation = Quaternion.Euler (mainBike.transform.localRotation.eulerAngles.x, mainBike.transform.localRotation.eulerAngles.y, 0);
					if (gameController.bikeSpeed < 80f) {
						mainBike.transform.localRotation = Quaternion.Slerp (mainBike.transform.localRotation, standardRotation, Time.deltaTime * 3);
					} else {
						mainBike.transform.localRotation = Quaternion.Slerp (mainBike.transform.localRotation, standardRotation, Time.deltaTime * 5);
					}
				}
			} else {
				// Without tilt, any negative value, however small, sends the pivot to -1 and
				// targets a fixed lean.
				if (h < 0) {
					pivotOfCam.transform.localPosition = Vector3.MoveTowards (pivotOfCam.transform.localPosition, new Vector3 (-1, pivotOfCam.transform.localPosition.y, pivotOfCam.transform.localPosition.z), Time.deltaTime * 0.8f);

					// Below 80 the lean is 25 degrees at blend rate 3; at 80 or more it is 35
					// degrees at 4.8.
					if (gameController.bikeSpeed < 80f) {
						var deltaRotation = Quaternion.Euler (mainBike.transform.localRotation.eulerAngles.x, mainBike.transform.localRotation.eulerAngles.y, 25);
						mainBike.transform.localRotation = Quaternion.Slerp (mainBike.transform.localRotation, deltaRotation, Time.deltaTime * 3);
					} else {
						var deltaRotation = Quaternion.Euler (mainBike.transform.localRotation.eulerAngles.x, mainBike.transform.localRotation.eulerAngles.y, 35);
						mainBike.transform.localRotation = Quaternion.Slerp (mainBike.transform.localRotation, deltaRotation, Time.deltaTime * 4.8f);
					}
				} else if (h > 0) {
					pivotOfCam.transform.localPosition = Vector3.MoveTowards (pivotOfCam.transform.localPosition, new Vector3 (1, pivotOfCam.transform.localPosition.y, pivotOfCam.transform.localPosition.z), Time.deltaTime * 0.8f);

					if (gameController.bikeSpeed < 80f) {
						var deltaRotation = Quaternion.Euler (mainBike.transform.localRotation.eulerAngles.x, mainBike.transform.localRotation.eulerAngles.y, -25);
						mainBike.transform.localRotation = Quaternion.Slerp (mainBike.transform.localRotation, deltaRotation, Time.deltaTime * 3);
					} else {
						var deltaRotation = Quaternion.Euler (mainBike.transform.localRotation.eulerAngles.x, mainBike.transform.localRotation.eulerAngles.y, -35);
						mainBike.transform.localRotation = Quaternion.Slerp (mainBike.transform.localRotation, deltaRotation, Time.deltaTime * 4.8f);
					}
				} else {
					// The recentring here uses slower blend rates than tilt mode, 1.2 below speed
					// 80 and 3.2 above.
					pivotOfCam.transform.localPosition = Vector3.MoveTowards (pivotOfCam.transform.localPosition, new Vector3 (0f, pivotOfCam.transform.localPosition.y, pivotOfCam.transform.localPosition.z), Time.deltaTime * 0.2f);

					var standardRotation = Quaternion.Euler (mainBike.transform.localRotation.eulerAngles.x, mainBike.transform.localRotation.eulerAngles.y, 0);
					if (gameController.bikeSpeed < 80f) {
						mainBike.transform.localRotation = Quaternion.Slerp (mainBike.transform.localRotation, standardRotation, Time.deltaTime * 1.2f);
					} else {
						mainBike.transform.localRotation = Quaternion.Slerp (mainBike.transform.localRotation, standardRotation, Time.deltaTime * 3.2f);
					}
				}
			}


		}
	}
}
