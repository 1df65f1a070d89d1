using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shell that takes damage from the MyHealth on the hit car's parent. It switches itself off 2
/// seconds after being enabled, or once the car it wrecked is removed.
/// </summary>
public class Damage25Percent : MonoBehaviour {
	public GameObject smallBlast;// Turret5 Hit at both collision point.
	public GameObject bigBlast;	// Turret5 Hit at carBody. instead of collision point
	public GameObject fire;
	public bool isTurret5 = false;	//Always false for Tank Wars. True only for Turret5 in Car Wars
	public GameController gc;
	// Damage dealt to a car on each hit.
	public int damage = 25;

	private void OnEnable()
	{
		Invoke ("Deactivate", 2.0f);
	}
	private void Deactivate(){
		gameObject.SetActive (false);
		CancelInvoke ();
	}
	private void OnDisable(){
		CancelInvoke ();
	}

	void OnCollisionEnter(Collision col)
	{
		// Layer 11 holds car colliders, and their parent carries MyHealth.
		if (col.gameObject.layer == 11) {	//Car

			// Freezes the shell at the impact so physics no longer moves it.
			GetComponent<Rigidbody> ().isKinematic = true;
			col.gameObject.transform.parent.gameObject.GetComponent<MyHealth> ().health = 
				col.gameObject.transform.parent.gameObject.GetComponent<MyHealth> ().health - damage;
			// With damage 25 and health 100, the fourth hit brings health to 0 and wrecks the car.
			if (col.gameObject.transform.parent.gameObject.GetComponent<MyHealth> ().health > 0) {	//Damaged not wreaked
				GameObject fx = Instantiate (smallBlast, col.gameObject.transform.position, col.gameObject.transform.rotation);
				fx.SetActive (true);
				// Parented so the blast and fire move with the car.
				fx.transform.parent = col.gameObject.transform;
				Destroy (fx, 1.0f);
				GameObject fire1 = Instantiate (fire, col.gameObject.transform.position, col.gameObject.transform.rotation);
				fire1.SetActive (true);
				fire1.transform.parent = col.gameObject.transform;
				Destroy (fire1, 3.0f);
				Deactivate ();
			} else {// Damage 100% wrecked car || standard damage 25% also applicable if damaged car is already there
				GameObject fx = Instantiate (bigBlast, col.gameObject.transform.position, col.gameObject.transform.rotation);
				fx.SetActive (true);
				Destroy (fx, 1.0f);
				// Only the hit that took the car to 0 wrecks it, so later shells don't count it again.
				// The self-deactivation is cancelled so the shell stays active for the coroutine.
				if (col.gameObject.transform.parent.gameObject.GetComponent<MyHealth> ().health + damage > 0) {
					CancelInvoke ();
					StartCoroutine (destroyCar (col.gameObject, 0.5f));
				}
			}
		} else if (!isTurret5) {
			GetComponent<Rigidbody> ().isKinematic = true;
			GameObject fx = Instantiate (smallBlast, col.contacts [0].point, smallBlast.transform.rotation);
			fx.SetActive (true);
			Destroy (fx, 1.0f);
			GameObject fire1 = Instantiate (fire, col.contacts [0].point, fire.transform.rotation);
			fire1.SetActive (true);
			fire1.transform.parent = col.gameObject.transform;
			Destroy (fire1, 4.0f);
			Deactivate ();
		}
	}
	IEnumerator destroyCar(GameObject car, float delayTime){
		yield return new WaitForSeconds (delayTime);
		car.GetComponent<Rigidbody>().isKinematic = true;
		// Health is reset before the car is hidden, so a reused car comes back at full health.
		car.transform.parent.gameObject.GetComponent<MyHealth> ().health = 
			car.transform.parent.gameObject.GetComponent<MyHealth> ().originalHealth;
		car.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
		car.transform.rotation = Quaternion.identity;
		car.transform.parent.gameObject.SetActive (false);
		if (car.transform.parent.gameObject.GetComponent<MyHealth> ().isCop) {
			gc.copsWrecked++;
		} else {
			gc.carsWrecked++;
		}
		// Uses the first inactive dollar effect. The reward equals originalHealth, and nothing is
		// paid if every pool entry is active.
		for (int i = 0; i < gc.dollarPoolCount; i++) {
			if (!gc.gotDollarsPool [i].activeInHierarchy) {
				gc.gotDollarsPool [i].transform.position = gameObject.transform.position;
				gc.dollars = gc.dollars + car.transform.parent.gameObject.GetComponent<MyHealth> ().originalHealth;
				gc.gotDollarsPool [i].SetActive (true);
				break;
			}
		}
		Deactivate ();
	}
}
