/*
 * Tracks whether the bike is touching an object tagged TransparentBox. It mirrors that state into
 * the movement script's isBikeOnRamp and the camera's m_FollowTilt, so the camera follows tilt
 * only while the bike is on the ramp.
 */
using UnityEngine;

public class CheckBikeOnLoop : MonoBehaviour {

	public MoveBasedOnHorizontal mainBikeHorizontal;
	public UnityStandardAssets.Cameras.AutoCam autoCam;
	public bool isBikeTouching = false;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag == "TransparentBox") {
			print("Bike On Ramp");
			isBikeTouching = true;
			mainBikeHorizontal.isBikeOnRamp = true;
			autoCam.m_FollowTilt = true;
		}
	}
	/// <summary>
	/// Stay sets the flags again on every physics step of contact, so they return if something else
	/// clears them while the bike still touches.
	/// </summary>
	public void OnCollisionStay(Collision collision){
		if (collision.gameObject.tag == "TransparentBox") {
			print("Bike On Ramp");
			isBikeTouching = true;
			mainBikeHorizontal.isBikeOnRamp = true;
			autoCam.m_FollowTilt = true;
		}
	}
	/// <summary>
	/// Leaving the ramp clears all three flags.
	/// </summary>
	public void OnCollisionExit(Collision collision){
		if (collision.gameObject.tag == "TransparentBox") {
			print("Bike OFF Ramp");
			isBikeTouching = false;
			mainBikeHorizontal.isBikeOnRamp = false;
			autoCam.m_FollowTilt = false;
		}
	}
}
