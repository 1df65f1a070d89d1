/*
 * Hides its game object one second after each enable, dropping the timer if it is disabled sooner.
 */
using UnityEngine;

public class Deactivate : MonoBehaviour {

	// Use this for initialization
	private void OnEnable()
	{
		Invoke ("DeactivateSelf", 1.0f);
	}
	private void DeactivateSelf(){
		gameObject.SetActive (false);
	}
	private void OnDisable(){
		CancelInvoke ();
	}
}
