/*
 * Handles a pickup that the main car collects by touching it. On contact with an object tagged
 * TransparentBox it applies the effect chosen by its flags to the shared GameController, shows a
 * glow and, if perishable, hides its own grandparent object. A perishable pickup also hides that
 * grandparent by itself 15 seconds after being enabled. Disabling cancels the timer, so the next
 * enable starts a fresh one.
 */
using UnityEngine;

public class CatchPowers : MonoBehaviour {
	public bool isPerishable = true;
	public bool isHealth;
	public bool isNos;
	public bool isDollar;
	public bool isTurret1;
	public bool isTurret3;
	public bool isTurret4;
	public bool isTurret5;
	public bool isTurret6;
	public GameObject gotEffect;
	public GameObject mainCar;
	public GameController gc;
	// Use this for initialization
	private void OnEnable()
	{
		if (isPerishable) {
			// The timer restarts on every enable, so a pooled pickup gets a full 15 seconds each
			// time it reappears.
			Invoke ("DEACTIVE", 15.0f);
		}
	}
	private void OnDisable(){
		CancelInvoke ();
	}
	public void DEACTIVE(){
		CancelInvoke ();
		// The pickup sits two levels below the object that is hidden, so the whole pickup group
		// disappears.
		gameObject.transform.parent.transform.parent.gameObject.SetActive (false);
	}
	public void deActive(GameObject obj){
		CancelInvoke ();
		obj.SetActive (false);
	}
	// This is called when the main car collides with a power-up
	void OnCollisionEnter(Collision col)
	{
		// Flags are tested in this order and only the first set one applies, so a pickup with both
		// isHealth and isTurret1 only heals.
		if (col.gameObject.tag == "TransparentBox" && isHealth) {
			gc.health = gc.health + 25;
			// Health rises by 25 and is capped at 100; for example, 90 becomes 115 and is clamped
			// to 100.
			if (gc.health > 100) {
				gc.health = 100;
			}
			gotEffect.SetActive (true);	//Enable star glow effect
			if (isPerishable) {
				deActive (gameObject.transform.parent.transform.parent.gameObject);
			}
		} else if (col.gameObject.tag == "TransparentBox" && isTurret1) {
			// A turret becomes active only when none is active (0); otherwise the pickup still
			// counts toward weaponsCollected.
			if (gc.currentActiveTurret == 0) {
				gc.currentActiveTurret = 1;
			}
			gotEffect.SetActive (true);	//Enable star glow effect
			gc.weaponsCollected++;
			if (isPerishable) {
				deActive (gameObject.transform.parent.transform.parent.gameObject);
			}
		} else if (col.gameObject.tag == "TransparentBox" && isTurret3) {
			if (gc.currentActiveTurret == 0) {
				gc.currentActiveTurret = 3;
			}
			gotEffect.SetActive (true);	//Enable star glow effect
			gc.weaponsCollected++;
			if (isPerishable) {
				deActive (gameObject.transform.parent.transform.parent.gameObject);
			}
		} else if (col.gameObject.tag == "TransparentBox" && isTurret4) {
			if (gc.currentActiveTurret == 0) {// No turret is collected before
				gc.currentActiveTurret = 4;
			}
			gotEffect.SetActive (true);	//Enable star glow effect
			gc.weaponsCollected++;
			if (isPerishable) {
				deActive (gameObject.transform.parent.transform.parent.gameObject);
			}
		} else if (col.gameObject.tag == "TransparentBox" && isTurret5) {
			if (gc.currentActiveTurret == 0) {// No turret is collected before
				gc.currentActiveTurret = 5;
			}
			gotEffect.SetActive (true);	//Enable star glow effect
			gc.weaponsCollected++;
			if (isPerishable) {
				deActive (gameObject.transform.parent.transform.parent.gameObject);
			}
		} else if (col.gameObject.tag == "TransparentBox" && isTurret6) {
			if (gc.currentActiveTurret == 0) {// No turret is collected before
				gc.currentActiveTurret = 6;
			}
			gotEffect.SetActive (true);	//Enable star glow effect
			gc.weaponsCollected++;
			if (isPerishable) {
				deActive (gameObject.transform.parent.transform.parent.gameObject);
			}
		} else if (col.gameObject.tag == "TransparentBox" && isDollar) {
			gc.dollars = gc.dollars + 100;
			// The new total is saved as a string under the Dollar key, so it outlasts the session.
			PlayerPrefs.SetString ("Dollar", gc.dollars + "");
			gotEffect.SetActive (true);	//Enable star glow effect
			if (isPerishable) {
				deActive (gameObject.transform.parent.transform.parent.gameObject);
			}
		} else if (col.gameObject.tag == "TransparentBox" && isNos) {
			// The Nos pickup is handled as turret 2, with the same only-if-none-active rule.
			if (gc.currentActiveTurret == 0) {
				gc.currentActiveTurret = 2;
			}
			gotEffect.SetActive (true);	//Enable star glow effect
			gc.weaponsCollected++;
			if (isPerishable) {
				deActive (gameObject.transform.parent.transform.parent.gameObject);
			}
		}
	}
	/// <summary>
	/// Hides the glow that each collecting branch turns on.
	/// </summary>
	public void DoneEffect(){
		gotEffect.SetActive (false);
	}
}
