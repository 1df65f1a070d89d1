using UnityEngine;

/// <summary>
/// Read once at Start, and free bikes are always unlocked. Paid bikes store their purchase flag
/// under their cost, so equal costs share one flag.
/// </summary>
public class BikeAvail : MonoBehaviour {
	//if this bike is unlocked
	public bool unlocked;
	//bike cost
	public int cost;
	//bike cost tag
	public GameObject priceTag;
	// Use this for initialization
	void Start () {
		//if this bike is not free
		if(cost != 0) {
			//if this bike boughten
			if(PlayerPrefs.GetInt(""+cost, 0) == 0) {
				unlocked = false;
				priceTag.SetActive(true);
			} else {
				unlocked = true;
				priceTag.SetActive(false);
			}
		} else {
			unlocked = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
