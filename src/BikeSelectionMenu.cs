/*
 * Runs the bike selection screen. It shows one bike at a time and lets the player step through
 * them, buy locked ones with a dollar balance, earn 1000 more by watching a rewarded ad, and
 * confirm a choice before returning to the menu scene. The selection is a 1-based index into
 * bikes, stored under "SelectedBike". The balance is a decimal string stored under "Dollar" in
 * PlayerPrefs. Ownership comes from each bike's BikeAvail component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class BikeSelectionMenu : MonoBehaviour {
	//bike animator
	public Animator hero;
	//bikes to choose
	public GameObject[] bikes;
	//bike selected
	public int currentSelected;
	//menu id level
	public int menuSceneId;
	//all bikes
	public GameObject[] AllObjects;
	//buy screen
	public GameObject buyScreen;
	//not enough money screen
	public GameObject lessMoney;
	//buy button
	public GameObject buyButton;
	//dollar count
	public Text dollarCount;
	//long for dollar
	private long dollar;
	//earned 1000 dollar
	public GameObject earnedBox;


	// Use this for initialization
	void Start () {
		// The default of 1 means the first bike. The loop counts from 1, so only the bike at that
		// position stays active.
		currentSelected = PlayerPrefs.GetInt ("SelectedBike", 1);
		int counter = 0;
		foreach(GameObject bike in bikes){
			counter++;
			if(counter == currentSelected) {
				bike.SetActive (true);
			} else {
				bike.SetActive (false);
			}
		}
		dollarCount.text = PlayerPrefs.GetString ("Dollar", "00000");
		// The balance is parsed as a long. The label shows the raw stored string, or "00000" when
		// nothing is saved.
		dollar = long.Parse(PlayerPrefs.GetString ("Dollar", "0"));
		if (!bikes [currentSelected-1].GetComponent<BikeAvail> ().unlocked) {
			buyButton.SetActive (true);
		} else {
			buyButton.SetActive (false);
		}
	}

	//on video click
	public void onWatchVideo() {
		ShowOptions options = new ShowOptions ();
		options.resultCallback = HandleShowResult;

		// Nothing is shown if the placement is not ready. The result arrives later in
		// HandleShowResult.
		if (Advertisement.IsReady ("rewardedVideo")) {
			Advertisement.Show ("rewardedVideo", options);
		} 
	}

	//watch video handle
	public void HandleShowResult(ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			onEarnedOpen ();
			// Reads the stored balance, adds 1000 and writes it back, then reads it again for the
			// label.
			dollar = long.Parse (PlayerPrefs.GetString ("Dollar", "0"));
			PlayerPrefs.SetString ("Dollar", ""+(dollar + 1000));
			dollar = long.Parse (PlayerPrefs.GetString ("Dollar", "0"));
			dollarCount.text = "" + dollar;
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}

	//on earned open 1000 dollar screen
	public void onEarnedOpen() {
		earnedBox.SetActive (true);
	}

	//select this bike
	public void selectThisBike(int selectedBike) {
		// Works on currentSelected. Only an unlocked bike is saved; every object in AllObjects is
		// then hidden, and GoBack loads menuSceneId 5 seconds later.
		if (bikes [currentSelected-1].GetComponent<BikeAvail> ().unlocked) {
			PlayerPrefs.SetInt ("SelectedBike", currentSelected);
			hero.ResetTrigger ("Change");
			hero.SetTrigger ("Selected");
			foreach (GameObject bike in AllObjects) {
				bike.SetActive (false);
			}
			Invoke ("GoBack", 5f);
		}
	}

	//on buy bike clickeed
	public void buyBike() {
		if (!bikes [currentSelected-1].GetComponent<BikeAvail> ().unlocked) {
			buyScreen.SetActive (true);
		}
	}

	//buy this bike
	public void buyBikeNow() {
		int cost = bikes [currentSelected - 1].GetComponent<BikeAvail> ().cost;
		long totalDollar = long.Parse (PlayerPrefs.GetString ("Dollar", "0"));
		if (totalDollar >= cost) {
			totalDollar -= cost;
			PlayerPrefs.SetString ("Dollar", "" + totalDollar);
			hero.SetTrigger ("Selected");
			// Ownership is saved with the price as its key, which BikeAvail.Start reads, so bikes
			// with the same cost share one flag.
			PlayerPrefs.SetInt ("" + cost, 1);
			buyScreen.SetActive (false);
			bikes[currentSelected-1].GetComponent<BikeAvail> ().unlocked = true;
			bikes[currentSelected-1].GetComponent<BikeAvail> ().priceTag.SetActive (false);
			buyButton.SetActive (false);
			dollarCount.text = PlayerPrefs.GetString ("Dollar", "00000");
			dollar = long.Parse (PlayerPrefs.GetString ("Dollar", "0"));
		} else {
			lessMoney.SetActive (true);
		}
	}

	//close screen
	public void closeScreen(GameObject screen) {
		screen.SetActive (false);
	}

	//Go Back(need to use invoke)
	public void GoBack() {
		LoadingScreenManager.LoadScene(menuSceneId);
	}

	//next bike
	public void nextBike() {
		hero.ResetTrigger ("Change");
		hero.SetTrigger ("Change");
		bikes [(currentSelected - 1 + 1) % bikes.Length].SetActive (true);
		// Wraps around: with 3 bikes, selection 3 becomes (3-1+1)%3+1 = 1.
		currentSelected = ((currentSelected - 1 + 1) % bikes.Length) + 1;
		int counter = 0;
		foreach(GameObject bike in bikes){
			counter++;
			if(counter == currentSelected) {
				bike.SetActive (true);
			} else {
				bike.SetActive (false);
			}
		}
		if (!bikes [currentSelected-1].GetComponent<BikeAvail> ().unlocked) {
			buyButton.SetActive (true);
		} else {
			buyButton.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update () {

	}
}
