/*
 * Runs one driving session: Start loads saved tuning and upgrades from PlayerPrefs, applies them
 * to the vehicle, builds inactive pools of bullets, road pieces and dollar pickups, and shows
 * either the first-run control chooser or the saved control layout. While not paused or over,
 * FixedUpdate checks for a fall or a crash, runs the turret cooldown and timers, updates the
 * speedometer and health bar, and advances the wave and saved records from the car's forward z
 * position. UI buttons set the shared flags buttonStatus, nosEffect and currentActiveTurret that
 * FixedUpdate and fireButton read. Game over plays effects, and four seconds later DeactivateCar
 * shows the results; ad callbacks can double the bonus or restore health.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Vehicles.Car;
using UnityStandardAssets.Cameras;
using UnityEngine.Advertisements;

public class GameController : MonoBehaviour {

	/// <summary>
	/// Created empty in Start outside test mode.
	/// </summary>
	public Queue<GameObject> queueToRemoveRoad;
	/// <summary>
	/// Starts at 1 and goes up by one each time the car's z passes 1200 times the current wave; it
	/// also sets the bonus range in setBonus.
	/// </summary>
	public int currentWave = 1;
	/// <summary>
	/// Overwritten in Start by the saved "Health" value; reaching 0 or less ends the run, and a
	/// finished health ad adds 25, capped at 100.
	/// </summary>
	public float health = 30f;
	/// <summary>
	/// Set true on each wave advance; this class never clears it.
	/// </summary>
	public bool changeWave;

	/// <summary>
	/// The car's z position, read each step and used as the distance travelled.
	/// </summary>
	public float carDistance;
	public GameObject mainCar;
	public CarController cc;

	public GameObject healthRespawn;


	public GameObject[] turretPower;
	public Animator[] turretAnimator;
	/// <summary>
	/// Seconds a collected turret stays out before it is retracted; Start replaces it with the
	/// saved "PowerPeriod", default 10.
	/// </summary>
	public float period = 10f;
	public AudioSource turretnAudioSource;

	public AudioClip goingIn, comeOut,nosClip, turret1Fire, turret3Fire, turret4Fire, turret5Fire, turret6Fire;


	public GameObject[] powerTurretRespawn;

	/// <summary>
	/// 0 means no turret; 1 to 6 pick turretPower[value - 1] and the firing mode in fireButton,
	/// where 2 is the nitro boost rather than a gun.
	/// </summary>
	public int currentActiveTurret;
	/// <summary>
	/// Loaded from the string pref "Dollar" so that it can hold a long; it is saved back only in
	/// getBonus.
	/// </summary>
	public long dollars;
	/// <summary>
	/// Seconds the current turret has been out; reset when it passes period.
	/// </summary>
	float counter;
	/// <summary>
	/// Becomes true once the turret object for currentActiveTurret is shown, so the show and the
	/// "comeOut" sound happen once per pickup.
	/// </summary>
	bool turretActive;

	public Text healthText;
	public Image healthBar;


	//SpeedoMeter
	bool nosEffect;
	/// <summary>
	/// True while the fire button is held, between buttonDown and buttonUp, buttonOut or
	/// buttonDeselect.
	/// </summary>
	bool buttonStatus;
	public Image needle;
	public Image speedFill;
	public Text speedText;

	public GameObject turret1Bullet1, turret1Bullet2;
	public GameObject turret1Cannon1, turret1Cannon2;
	public GameObject turret2Bullet, turret2Cannon1;
	public GameObject turret4Bullet,turret4Cannon1;
	public GameObject turret5Bullet,turret5Cannon1;
	public GameObject turret6Bullet,turret6Cannon1;

	/// <summary>
	/// Size of each bullet pool; the fire loops index exactly this many entries, so the pools must
	/// be filled in Start before any shot.
	/// </summary>
	public int pooledBullets = 4;
	public int pooledRoads = 3;
	/// <summary>
	/// Seconds between shots for turrets 1, 3 and 4; turrets 5 and 6 wait 1 second instead.
	/// </summary>
	float coolingPeriod = .4f;

	/// <summary>
	/// Cleared by each shot and set again by FixedUpdate once coolingCounter passes the cooldown.
	/// </summary>
	bool allowedToFire;
	float coolingCounter;
	public Text currentTopSpeed;
	public Image topSpeedFill;

	/// <summary>
	/// In order these serve turrets 1, 3, 4, 5 and 6.
	/// </summary>
	List<GameObject> poolBullet1, poolBullet2, poolBullet3, poolBullet4, poolBullet5;

	public List<GameObject> pooledRoad1,pooledRoad2,pooledRoadBegin1, pooledRoadBegin2,pooledRoad3,pooledRoadBegin3,pooledRoadEnd3;
	public GameObject roadStyle2, roadStyle1, roadStyleBegin1, roadStyleBegin2, roadStyle3, roadStyleBegin3;

	public GameObject[] carsObj;

	public GameObject[] allPowers;

	public Text levelLabel;
	public GameObject highestLevelBox;
	public Text highestLevelCounter;
	bool reachedHighestLevel;
	float highestLevel;

	public Text distanceCounter;
	public Text highestCounter;
	float highestDistance;
	public GameObject highestBox;
	bool reachedHighestDistance;
	public Text dollarsCount;

	public Image carUpgradeLevel;
	public Image carAccelLevel;
	public Image carControlLevel;

	public GameObject speedBox;

	public GameObject[] controlView;

	/// <summary>
	/// Upgrade values read in Start that only set the three level bars; carHealth is also the
	/// maximum the health bar divides by.
	/// </summary>
	float carUpgrade = 0.1f;
	float carControl = 0.1f;
	float carAccel = 0.1f;
	float carHealth = 100f;

	float steerHelper = 0.3f;

	/// <summary>
	/// Defaults used when no tuning value has been saved.
	/// </summary>
	float fullTorqueOverAllWheels = 2500f;
	float downforce = 200f;
	float braketorque = 10000f;
	float sliplimit = .8f;
	float reverseTorque = 500f;

	float tractionControl;

	float maxSteerAngle = 25f;

	/// <summary>
	/// When set, the pools, records, turrets, fall-death and wave logic are all skipped, and a car
	/// that drops below y -5 is put back above the origin.
	/// </summary>
	public bool testMode;

	bool isPaused;

	public GameObject roadBlock;

	public GameObject[] buildings;

	public GameObject gotDollar;
	public List<GameObject> gotDollarsPool;
	public int dollarPoolCount =10;

	public GameObject pauseScreen;

	public GameObject earnedBox;
	public Text bonusText;
	public GameObject getButton, watchButton;
	float bonusEarned;

	public bool gameOver;
	public GameObject gameOverScreen;

	public GameObject bigBlast, fire;

	public float carsWrecked;
	public float copsWrecked ;

	float moneyCollected;
	public Text gameOverWeaponsCollected;
	public Text gameOverWreckedCars;
	public Text gameOverWreckedCops;
	public Text gameOverMoneyCollected;
	public Text gameOverLevelCount;
	public Text gameOverDistanceCount;
	/// <summary>
	/// Dollars held when the run started, so moneyCollected is what this run earned.
	/// </summary>
	float originalMoney;

	/// <summary>
	/// Count of runs read from prefs; game over shows an interstitial ad when it is a multiple of
	/// 3.
	/// </summary>
	int gameOverTimes = 1;

	public float weaponsCollected;

	public GameObject pauseButton;
	public GameObject goBackScreen;

	bool controlChoosen;
	public GameObject controlSelectionScreen;
	public GameObject[] hideObjects;

	/// <summary>
	/// Handle to the "Wheelie" virtual axis that doWheelie drives.
	/// </summary>
	CrossPlatformInputManager.VirtualAxis m_Axis;
	public float wheelieAxis = -1f;

	public GameObject mainHero;

	public AutoCam autoCam;

	public GameObject mainHip;

	public GameObject[] bike1, bike2;

	public float bikeSpeed;

	public int selectedBike = 1;

	public AudioClip bikeWroom;
	public AudioSource bikeAudioSource;

	public bool isBiker;
	public Animator bikeGuy;

	/// <summary>
	/// Stores 2 because Start maps a saved Control value n to controlView[n - 1]; it also resumes
	/// time, which the first-run chooser had stopped.
	/// </summary>
	public void onControl1Selected()
	{
		controlView [1].SetActive (true);
		PlayerPrefs.SetInt ("Control", 2);
		controlView [0].SetActive (false);
		controlView [2].SetActive (false);
		controlView [3].SetActive (false);
		Time.timeScale = 1;
		controlSelectionScreen.SetActive (false);
	}



	/// <summary>
	/// Stores 4, which Start maps to controlView[3]; any saved value other than 1 to 3 also lands
	/// there.
	/// </summary>
	public void onControlTiltSelected()
	{
		controlView [3].SetActive (true);
		PlayerPrefs.SetInt ("Control", 4);
		controlView [0].SetActive (false);
		controlView [1].SetActive (false);
		controlView [2].SetActive (false);
		Time.timeScale = 1;
		controlSelectionScreen.SetActive (false);
	}
	void Start(){

		// Shows only the objects of the saved bike, 1 by default; any other saved value shows the
		// second set.
		if (isBiker) {


			selectedBike = PlayerPrefs.GetInt ("SelectedBike", 1);

			if (selectedBike == 1) {

				foreach (GameObject g in bike2) {
					g.SetActive (false);
				}

				foreach (GameObject g in bike1) {
					g.SetActive (true);
				}

			} else {

				foreach (GameObject g in bike1) {
					g.SetActive (false);
				}

				foreach (GameObject g in bike2) {
					g.SetActive (true);
				}

			}
			// Every rider rigidbody starts kinematic, so animation moves the body until the crash
			// code at game over hands it to physics.
			Rigidbody[] components = mainHero.GetComponentsInChildren<Rigidbody> ();

			foreach (Rigidbody r in components) {
				r.isKinematic = true;
			}

		}
		

		if (!CrossPlatformInputManager.AxisExists ("Wheelie")) {
			// the virtual axis was not found.
			// create a new one, passing the name of the virtual axis as an argument to the constructor. and then register it.
			m_Axis = new CrossPlatformInputManager.VirtualAxis ("Wheelie"); //the new virtual axis object will be stored in the m_Axis variable and any other access to the virtual axis must use the m_Axis field.
			CrossPlatformInputManager.RegisterVirtualAxis (m_Axis);
		} else {
			//if the virtual axis WAS found, we store a reference to it in m_Axis, to be used elsewhere in the script.
			m_Axis = CrossPlatformInputManager.VirtualAxisReference ("Wheelie");
		}
		// Sound effect volume, full by default.
		turretnAudioSource.volume= PlayerPrefs.GetFloat ("SFX", 1f);

		// Reads the run count and saves it plus one, so the first three runs see 1, 2 and 3, and
		// the third can show an ad.
		gameOverTimes = PlayerPrefs.GetInt ("GameOverTimes", 1);

		PlayerPrefs.SetInt ("GameOverTimes", gameOverTimes + 1);

		// These layer pairs are set to ignore each other in the physics engine, for every object
		// on them, not per object.
		Physics.IgnoreLayerCollision (8, 8);
		Physics.IgnoreLayerCollision (8, 18);
		Physics.IgnoreLayerCollision (16, 18);
		Physics.IgnoreLayerCollision (15, 18);
		Physics.IgnoreLayerCollision (12, 18);
		Physics.IgnoreLayerCollision (13, 18);
		Physics.IgnoreLayerCollision (11, 17);
		Physics.IgnoreLayerCollision (17, 13);
		Physics.IgnoreLayerCollision (0, 13);
		Physics.IgnoreLayerCollision (8, 13);
		Physics.IgnoreLayerCollision (8, 12);
		Physics.IgnoreLayerCollision (11, 12);
		Physics.IgnoreLayerCollision (11, 13);
		Physics.IgnoreLayerCollision (11, 15);
		Physics.IgnoreLayerCollision (16, 15);
		Physics.IgnoreLayerCollision (16, 8);
		Physics.IgnoreLayerCollision (16, 13);
		Physics.IgnoreLayerCollision (16, 12);
		Physics.IgnoreLayerCollision (16, 16);

		// A biker reads the same key again with a 0.05 default, so it differs from a car only when
		// nothing was saved.
		steerHelper = PlayerPrefs.GetFloat ("steerHelper", steerHelper);

		if (isBiker) {
			steerHelper = PlayerPrefs.GetFloat ("steerHelper", 0.05f);
		}
		cc.m_SteerHelper = steerHelper;

		fullTorqueOverAllWheels = PlayerPrefs.GetFloat("fullTorqueOverAllWheels",fullTorqueOverAllWheels);
		downforce = PlayerPrefs.GetFloat("downforce",downforce);
		braketorque = PlayerPrefs.GetFloat("braketorque",braketorque);
		sliplimit = PlayerPrefs.GetFloat("sliplimit",sliplimit);
		reverseTorque = PlayerPrefs.GetFloat("reverseTorque",reverseTorque);
		tractionControl = PlayerPrefs.GetFloat("tractionControl",tractionControl);
		maxSteerAngle = PlayerPrefs.GetFloat("maxSteerAngle",maxSteerAngle);

		period = PlayerPrefs.GetFloat ("PowerPeriod", 10f);
		cc.m_Downforce = downforce;

		// A biker gets four times the saved brake torque, 40000 with the default.
		if (isBiker) {
			cc.m_BrakeTorque = braketorque*4f;
		} else {
			cc.m_BrakeTorque = braketorque;
		}
		cc.m_SlipLimit = sliplimit;
		cc.m_ReverseTorque = reverseTorque;

		// The saved torque is scaled: 2500 becomes 3250 for a car and 12500 for a bike, and the
		// bike also gets a fixed 45 degree steer and no traction control.
		if (!isBiker) {
			cc.m_FullTorqueOverAllWheels = fullTorqueOverAllWheels * 1.3f;
			cc.m_TractionControl = tractionControl;
			cc.m_MaximumSteerAngle = maxSteerAngle;
		} else {
			cc.m_FullTorqueOverAllWheels = fullTorqueOverAllWheels * 5f;
			cc.m_MaximumSteerAngle = 45f;
			cc.m_TractionControl = 0f;
		}
		carControl = PlayerPrefs.GetFloat ("SlipControl", 0.1f);

		if (!isBiker) {
			carAccel = PlayerPrefs.GetFloat ("Accel", 0.1f);
		} else {
			// A biker's acceleration bar uses twice the saved value, so the 0.15 default fills 0.3
			// of it.
			carAccel = PlayerPrefs.GetFloat ("Accel", 0.15f) * 2f;
		}
		// Health is stored as an int; the run always starts at full health.
		carHealth = PlayerPrefs.GetInt ("Health", 100);
		health = carHealth;
		// Upgrade is kept on a 0 to 100 scale, so the 100 default fills its bar completely.
		carUpgrade = PlayerPrefs.GetInt ("Upgrade", 100);

		carUpgradeLevel.fillAmount = carUpgrade / 100;
		carAccelLevel.fillAmount = carAccel;
		carControlLevel.fillAmount = carControl;

		// An empty string means no money was saved; otherwise the text is parsed as a long.
		if (PlayerPrefs.GetString ("Dollar").Length > 0) {
			dollars = long.Parse (PlayerPrefs.GetString ("Dollar"));
			originalMoney = dollars;
		} else {
			dollars = 0;
			originalMoney = 0;
		}
		dollarsCount.text = dollars + "";

		if (!testMode) {
			highestBox.SetActive (true);
			highestDistance = PlayerPrefs.GetFloat ("HighestDistance", 0f);
			highestCounter.text = highestDistance + " Miles";

			highestLevelBox.SetActive (true);
			highestLevel = PlayerPrefs.GetFloat ("HighestLevel", 1f);
			highestLevelCounter.text = highestLevel + "";


			poolBullet1 = new List<GameObject> ();
			poolBullet2 = new List<GameObject> ();
			poolBullet3 = new List<GameObject> ();
			poolBullet4 = new List<GameObject> ();
			poolBullet5 = new List<GameObject> ();
			pooledRoad1 = new List<GameObject>();
			pooledRoad2 = new List<GameObject>();
			pooledRoadBegin1 = new List<GameObject>();
			pooledRoadBegin2 = new List<GameObject>();
			pooledRoadBegin3 = new List<GameObject>();
			gotDollarsPool = new List<GameObject> ();
			queueToRemoveRoad = new Queue<GameObject> ();
		}
		if (!testMode) {
			// The top speed readout starts at 100 of a 300 maximum, a third of the bar.
			currentTopSpeed.text = string.Empty + 100;
			topSpeedFill.fillAmount = 100f / 300f;
			// Each pass makes one bullet of each of the five kinds, so the default of 4 gives 20
			// bullets in all.
			for (int i = 0; i < pooledBullets; i++) {
				GameObject obj = Instantiate (turret1Bullet1);
				obj.SetActive (false);

				GameObject obj2 = Instantiate (turret2Bullet);
				obj2.SetActive (false);

				GameObject obj3 = Instantiate (turret4Bullet);
				obj3.SetActive (false);

				GameObject obj4 = Instantiate (turret5Bullet);
				obj4.SetActive (false);

				GameObject obj5 = Instantiate (turret6Bullet);
				obj5.SetActive (false);

				poolBullet1.Add (obj);
				poolBullet2.Add (obj2);
				poolBullet3.Add (obj3);
				poolBullet4.Add (obj4);
				poolBullet5.Add (obj5);
			}
			for (int i = 0; i < dollarPoolCount; i++) {
				GameObject obj = Instantiate (gotDollar);
				obj.SetActive (false);

				gotDollarsPool.Add (obj);
			}
			// Each pass makes one inactive copy of each of six road styles, 3 of each by default.
			for (int i = 0; i < pooledRoads; i++) {
				GameObject obj = Instantiate (roadStyle1);
				obj.SetActive (false);

				GameObject obj2 = Instantiate (roadStyle2);
				obj2.SetActive (false);

				GameObject obj3 = Instantiate (roadStyleBegin1);
				obj3.SetActive (false);

				GameObject obj4 = Instantiate (roadStyleBegin2);
				obj4.SetActive (false);

				GameObject obj5 = Instantiate (roadStyle3);
				obj5.SetActive (false);

				GameObject obj6 = Instantiate (roadStyleBegin3);
				obj6.SetActive (false);

				pooledRoad1.Add (obj);
				pooledRoad2.Add (obj2);
				pooledRoadBegin1.Add (obj3);
				pooledRoadBegin2.Add (obj4);

				pooledRoad3.Add (obj5);
				pooledRoadBegin3.Add (obj6);
			}

		}

		else {
			currentTopSpeed.text = string.Empty + 300;
			topSpeedFill.fillAmount = 1f;
		}

		// On the first run the chooser is shown and time is stopped until a selection handler sets
		// timeScale back to 1.
		if (PlayerPrefs.GetInt ("FirstTime", 0) == 0) {
			PlayerPrefs.SetInt ("FirstTime", 1);
			controlSelectionScreen.SetActive (true);
			Time.timeScale = 0;
		} else {
			if (PlayerPrefs.GetInt ("Control") == 1) {
				controlView [0].SetActive (true);
			} else if (PlayerPrefs.GetInt ("Control") == 2) {
				controlView [1].SetActive (true);
			} else if (PlayerPrefs.GetInt ("Control") == 3) {
				controlView [2].SetActive (true);
			} else {
				controlView [3].SetActive (true);
			}
		}

	}

	/// <summary>
	/// Time.deltaTime read inside FixedUpdate gives the fixed step length, so the timers here count
	/// physics time.
	/// </summary>
	void FixedUpdate(){

		if (!isPaused && !gameOver) {
			
			// In test mode a fall is not fatal; the car is lifted back to (0, 5, 0).
			if (testMode) {
				if (mainCar.transform.position.y < (-5f)) {
					mainCar.transform.position = new Vector3 (0f, 5f, 0f);
				}
			}

			if (!testMode) {
				// Falling below y 0 ends the run: the explosion is removed after 4 seconds, the
				// fire rides on the car for 15, and the results follow after 4.
				if (mainCar.transform.position.y < (0f)) {

					gameOver = true;
					GameObject explosion = Instantiate (bigBlast, mainCar.transform.position, bigBlast.transform.rotation);
					explosion.SetActive (true);
					Destroy (explosion, 4f);

					GameObject fireObj = Instantiate (fire, mainCar.transform.position, fire.transform.rotation);
					fireObj.SetActive (true);
					fireObj.transform.parent = mainCar.gameObject.transform;
					Destroy (fireObj, 15f);

					Invoke ("DeactivateCar", 4f);

					// Hides whichever control layout Start showed, using the same saved-value
					// mapping.
					if (PlayerPrefs.GetInt ("Control") == 1) {
						controlView [0].SetActive (false);
					} else if (PlayerPrefs.GetInt ("Control") == 2) {
						controlView [1].SetActive (false);
					} else if (PlayerPrefs.GetInt ("Control") == 3) {
						controlView [2].SetActive (false);
					} else {
						controlView [3].SetActive (false);
					}

					if (gameOverTimes % 3 == 0 && Advertisement.IsReady()) {
						Advertisement.Show ();
					}
					// Skips the rest of the step; gameOver stays true so the health check below
					// cannot trigger a second time.
					return;
				}
			}

			moneyCollected = dollars - originalMoney;

			dollarsCount.text = dollars + "";
			if (!testMode) {
				// Cooldown after a shot: 1 second for turrets 5 and 6, coolingPeriod for the rest.
				if (!allowedToFire) {

					coolingCounter += Time.deltaTime;

					if (currentActiveTurret == 5 || currentActiveTurret == 6) {
						if (coolingCounter > 1f) {
							allowedToFire = true;
							coolingCounter = 0f;
						}
					} else if (coolingCounter > coolingPeriod) {

						allowedToFire = true;
						coolingCounter = 0f;
					}
				}

				// Called each step, so the boost keeps pushing for as long as nitro and the button
				// stay held.
				nosActivated ();
			}
			float carMPH = mainCar.GetComponent<Rigidbody> ().velocity.magnitude;
			// Converts the rigidbody speed from metres per second to miles per hour (1 m/s is
			// about 2.237 mph), so 30 m/s shows as 67.
			carMPH *= 2.2369363f;

			bikeSpeed = carMPH;

			// At a standstill the needle and readouts keep their last values.
			if (carMPH > 0) {

				if (isBiker) {

					// Biker steering narrows with speed: 30 degrees up to 60 mph, 20 up to 110, 18
					// below 150, then 15.
					if (carMPH > 60f && carMPH <= 110f) {
						cc.m_MaximumSteerAngle = 20f;
					} else if (carMPH > 110f && carMPH < 150f) {
						cc.m_MaximumSteerAngle = 18f;
					}else if (carMPH >= 150f) {
						cc.m_MaximumSteerAngle = 15f;
					}else {
						cc.m_MaximumSteerAngle = 30f;
					}

					float vertical = CrossPlatformInputManager.GetAxis("Vertical");

					// Reverse animation plays only between 1 and 15 mph with backward input;
					// forward riding animates above 3 mph.
					if (vertical < 0) {

						if (carMPH > 1f && carMPH < 15f) {
							bikeGuy.SetBool ("Reversing", true);
							bikeGuy.SetBool ("Biking", false);
						} else {
							bikeGuy.SetBool ("Reversing", false);
						}

					} else {

						if (carMPH > 3f) {
							bikeGuy.SetBool ("Biking", true);
						} else {
							bikeGuy.SetBool ("Biking", false);
						}
					}
				}

				// The needle turns clockwise one degree per mph from a 15 degree offset, so 67 mph
				// gives -82 degrees; the fill is 67/250 + 0.05, about 0.32, and Image.fillAmount
				// clamps at 1 from 237.5 mph.
				needle.transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, -carMPH - 15f));
				speedFill.fillAmount = (carMPH / 250f) + 0.05f;
				speedText.text = string.Empty + (int)carMPH;
			}

			healthText.text = string.Empty + health+"%";
			healthBar.fillAmount = health / carHealth;


			// On a new pickup the matching turret object is shown once and the "comeOut" sound
			// plays.
			if (!testMode && currentActiveTurret > 0) {

				if (!turretActive) {
					if (currentActiveTurret == 1) {
						turretPower [0].SetActive (true);
						turretActive = true;
					} else if (currentActiveTurret == 2) {
						turretPower [1].SetActive (true);
						turretActive = true;
					} else if (currentActiveTurret == 3) {
						turretPower [2].SetActive (true);
						turretActive = true;
					} else if (currentActiveTurret == 4) {
						turretPower [3].SetActive (true);
						turretActive = true;
					} else if (currentActiveTurret == 5) {
						turretPower [4].SetActive (true);
						turretActive = true;
					} else if (currentActiveTurret == 6) {
						turretPower [5].SetActive (true);
						turretActive = true;
					}
					turretnAudioSource.clip = comeOut;
					turretnAudioSource.Play ();
				}

				// After period seconds every active turret animator gets "Done", the turret is
				// cleared to 0 and the "goingIn" sound plays.
				counter += Time.deltaTime;
				if (counter > period) {
					counter = 0f;

					if (turretAnimator [0].isActiveAndEnabled) {
						turretAnimator [0].SetTrigger ("Done");
					}

					if (turretAnimator [1].isActiveAndEnabled) {
						turretAnimator [1].SetTrigger ("Done");
					}

					if (turretAnimator [2].isActiveAndEnabled) {
						turretAnimator [2].SetTrigger ("Done");
					}
					if (turretAnimator [3].isActiveAndEnabled) {
						turretAnimator [3].SetTrigger ("Done");
					}

					if (turretAnimator [4].isActiveAndEnabled) {
						turretAnimator [4].SetTrigger ("Done");
					}

					if (turretAnimator [5].isActiveAndEnabled) {
						turretAnimator [5].SetTrigger ("Done");
					}

					currentActiveTurret = 0;
					turretActive = false;

					turretnAudioSource.clip = goingIn;
					turretnAudioSource.Play ();

				}
			}

			if (!testMode) {
				carDistance = mainCar.transform.position.z;
				// With wave 1 the threshold is 1200, so crossing z 1200 makes wave 2 and the next
				// change comes at 2400.
				if (carDistance > 1200 * currentWave) {
					changeWave = true;
					currentWave++;
					levelLabel.text = string.Empty + currentWave;

					if (currentWave > highestLevel) {

						// The first time a record is beaten the box is hidden and shown again in
						// the same step, which makes it run its enable behaviour again.
						if (!reachedHighestLevel) {
							
							reachedHighestLevel = true;
							highestLevelBox.SetActive (false);
						}

						if (!highestLevelBox.activeInHierarchy) {
							highestLevelBox.SetActive (true);
						}
						PlayerPrefs.SetFloat ("HighestLevel", currentWave);
						highestLevelCounter.text = currentWave + "";
					}

					// Each wave raises top speed by 15, capped at 300, and the bar shows it as a
					// share of 300.
					cc.m_Topspeed += 15f;
					if (cc.m_Topspeed > 300f) {
						cc.m_Topspeed = 300f;
					}
					currentTopSpeed.text = string.Empty + cc.m_Topspeed;
					topSpeedFill.fillAmount = cc.m_Topspeed / 300f;

					// Turning the box off and on again re-runs what it does on enable for each new
					// wave.
					speedBox.SetActive (false);
					speedBox.SetActive (true);
				}

				// Metres to miles, cut to two decimals: z 3000 gives 1.864, then 186, then 1.86.
				float distance = ((int)((carDistance / 1609.34f) * 100)) / 100f;

				// The label's own text is the running best, so it must start as a parseable
				// number; the shown distance only ever grows.
				if (distance > float.Parse (distanceCounter.text)) {
					
					distanceCounter.text = distance + "";

					if (distance > highestDistance) {

						if (!reachedHighestDistance) {
							
							reachedHighestDistance = true;
							highestBox.SetActive (false);
						}

						PlayerPrefs.SetFloat ("HighestDistance", distance);

						if (!highestBox.activeInHierarchy) {
							highestBox.SetActive (true);
						}
						highestCounter.text = distance + " Miles";
					}
				}
			}

			// Keyboard F or N simulates a full press, fire, boost and release within one step.
			if (Input.GetKey (KeyCode.F) || Input.GetKey (KeyCode.N)) {
				buttonDown ();
				fireButton ();
				nosActivated ();
				buttonUp ();
			}

			if (Input.GetKeyDown (KeyCode.R)) {
				resetCar ();
			}
		}

		// This health check runs even while paused, so a crash still ends the run.
		if (health <= 0f && !gameOver) {

			gameOver = true;
			GameObject explosion = Instantiate (bigBlast, mainCar.transform.position, bigBlast.transform.rotation);
			explosion.SetActive (true);
			Destroy (explosion, 4f);

			GameObject fireObj = Instantiate (fire, mainCar.transform.position, fire.transform.rotation);
			fireObj.SetActive (true);
			fireObj.transform.parent = mainCar.gameObject.transform;
			Destroy (fireObj, 15f);

			Invoke ("DeactivateCar", 4f);

			if (PlayerPrefs.GetInt ("Control") == 1) {
				controlView [0].SetActive (false);
			} else if (PlayerPrefs.GetInt ("Control") == 2) {
				controlView [1].SetActive (false);
			} else if (PlayerPrefs.GetInt ("Control") == 3) {
				controlView [2].SetActive (false);
			} else {
				controlView [3].SetActive (false);
			}

			if (gameOverTimes % 3 == 0 && Advertisement.IsReady()) {
				Advertisement.Show ();
			}

			// For a biker the animator is switched off and the rider is moved up to its
			// grandparent, so it no longer follows the bike; the camera then follows the hip with
			// no tilt or roll.
			if (isBiker) {
				mainHero.GetComponent<Animator> ().enabled = false;

				mainHero.transform.parent = mainHero.transform.parent.gameObject.transform.parent;

				autoCam.m_Target = mainHip.transform;
				autoCam.m_FollowTilt = false;
				autoCam.m_SpinTurnLimit = 0;
				autoCam.m_RollSpeed = 0;

				// All rider rigidbodies are set kinematic and then non-kinematic, so from here
				// physics moves the body.
				Rigidbody[] components = mainHero.GetComponentsInChildren<Rigidbody> ();

				foreach (Rigidbody r in components) {
					r.isKinematic = true;
				}

				components = mainHero.GetComponentsInChildren<Rigidbody> ();

				foreach (Rigidbody r in components) {
					r.isKinematic = false;
				}
			}
		}
	}

	/// <summary>
	/// Called by name through Invoke four seconds after game over: it freezes the car, rolls the
	/// bonus, fills the result labels and swaps the pause button for the results screen.
	/// </summary>
	void DeactivateCar(){

		mainCar.GetComponent<Rigidbody> ().isKinematic = true;

		setBonus ();
		gameOverWreckedCars.text = string.Empty + carsWrecked;
		gameOverWreckedCops.text = string.Empty + copsWrecked;
		gameOverMoneyCollected.text = string.Empty + moneyCollected;
		gameOverLevelCount.text = string.Empty + currentWave;
		gameOverWeaponsCollected.text = string.Empty + weaponsCollected;
		gameOverDistanceCount.text = distanceCounter.text;

		pauseButton.SetActive (false);

		gameOverScreen.SetActive (true);
	}

	public void buttonDown(){

		buttonStatus = true;
	}

	/// <summary>
	/// Releasing the button ends nitro too; buttonDeselect below only releases the button.
	/// </summary>
	public void buttonUp(){

		buttonStatus = false;
		nosEffect = false;
	}

	public void buttonOut(){

		buttonStatus = false;
		nosEffect = false;
	}

	public void buttonDeselect(){

		buttonStatus = false;
	}

	public void fireButton(){

		if (buttonStatus) {
			// Turret 2 is nitro: the sound starts only if not already playing, and the push itself
			// is applied by nosActivated.
			if (currentActiveTurret == 2) {

				turretnAudioSource.clip = nosClip;

				if (!turretnAudioSource.isPlaying) {
					turretnAudioSource.Play ();
				}

				nosEffect = true;

			} else if (currentActiveTurret == 1) {

				// Turret 1 launches up to two free bullets, the first from cannon 1 and the second
				// from cannon 2; with only one free bullet just cannon 1 fires.
				if (allowedToFire) {

					if (isBiker) {
						bikeGuy.ResetTrigger ("Fire");
						bikeGuy.SetTrigger ("Fire");
					}
					int fired = 0;

					for (int i = 0; i < pooledBullets; i++) {
						if (!poolBullet1 [i].activeInHierarchy) {

							// The bullet is moved while kinematic and made dynamic again only
							// afterwards, so physics picks it up at the cannon's position and
							// rotation.
							poolBullet1 [i].GetComponent<Rigidbody> ().isKinematic = true;

							if (fired == 0) {
								poolBullet1 [i].transform.position = turret1Cannon1.transform.position;
								poolBullet1 [i].transform.rotation = turret1Cannon1.transform.rotation;
							} else {
								poolBullet1 [i].transform.position = turret1Cannon2.transform.position;
								poolBullet1 [i].transform.rotation = turret1Cannon2.transform.rotation;
							}

							poolBullet1 [i].SetActive (true);

							poolBullet1 [i].GetComponent<Rigidbody> ().isKinematic = false;
							// VelocityChange ignores mass, adding 100 units per second along the
							// bullet's up axis.
							poolBullet1 [i].GetComponent<Rigidbody> ().AddForce (poolBullet1 [i].transform.up * 100, ForceMode.VelocityChange);
							fired++;
							if (fired > 1) {
								break;
							}
						}
					}
					// The cooldown starts even when every pooled bullet was busy and nothing
					// fired.
					allowedToFire = false;
				}
			} else if (currentActiveTurret == 3) {

				if (allowedToFire) {

					if (isBiker) {
						bikeGuy.ResetTrigger ("Fire");
						bikeGuy.SetTrigger ("Fire");
					}
					// Turret 3 fires a single bullet from its one cannon.
					for (int i = 0; i < pooledBullets; i++) {
						if (!poolBullet2 [i].activeInHierarchy) {

							poolBullet2 [i].GetComponent<Rigidbody> ().isKinematic = true;

							poolBullet2 [i].transform.position = turret2Cannon1.transform.position;
							poolBullet2 [i].transform.rotation = turret2Cannon1.transform.rotation;

							poolBullet2 [i].SetActive (true);

							poolBullet2 [i].GetComponent<Rigidbody> ().isKinematic = false;
							poolBullet2 [i].GetComponent<Rigidbody> ().AddForce (poolBullet2 [i].transform.up * 100, ForceMode.VelocityChange);

							poolBullet2 [i].SetActive (true);
							break;
						}
					}
					allowedToFire = false;
				}
			} else if (currentActiveTurret == 4) {

				if (allowedToFire) {

					if (isBiker) {
						bikeGuy.ResetTrigger ("Fire");
						bikeGuy.SetTrigger ("Fire");
					}
					for (int i = 0; i < pooledBullets; i++) {
						if (!poolBullet3 [i].activeInHierarchy) {

							poolBullet3 [i].GetComponent<Rigidbody> ().isKinematic = true;
							poolBullet3 [i].transform.position = turret4Cannon1.transform.position;
							poolBullet3 [i].transform.rotation = turret4Cannon1.transform.rotation;

							poolBullet3 [i].SetActive (true);

							poolBullet3 [i].GetComponent<Rigidbody> ().isKinematic = false;
							poolBullet3 [i].GetComponent<Rigidbody> ().AddForce (poolBullet3 [i].transform.up * 100, ForceMode.VelocityChange);

							break;
						}
					}
					allowedToFire = false;
				}
			} else if (currentActiveTurret == 5) {

				if (allowedToFire) {

					if (isBiker) {
						bikeGuy.ResetTrigger ("Fire");
						bikeGuy.SetTrigger ("Fire");
					}
					// Turrets 5 and 6 place and enable a bullet but add no impulse here.
					for (int i = 0; i < pooledBullets; i++) {
						if (!poolBullet4 [i].activeInHierarchy) {

							poolBullet4 [i].GetComponent<Rigidbody> ().isKinematic = true;
							poolBullet4 [i].transform.position = turret5Cannon1.transform.position;
							poolBullet4 [i].transform.rotation = turret5Cannon1.transform.rotation;

							poolBullet4 [i].SetActive (true);

							poolBullet4 [i].GetComponent<Rigidbody> ().isKinematic = false;

							break;
						}
					}
					allowedToFire = false;
				}
			} else if (currentActiveTurret == 6) {
				
				if (allowedToFire) {

					if (isBiker) {
						bikeGuy.ResetTrigger ("Fire");
						bikeGuy.SetTrigger ("Fire");
					}
					for (int i = 0; i < pooledBullets; i++) {
						if (!poolBullet5 [i].activeInHierarchy) {

							poolBullet5 [i].GetComponent<Rigidbody> ().isKinematic = true;
							poolBullet5 [i].transform.position = turret6Cannon1.transform.position;
							poolBullet5 [i].transform.rotation = turret6Cannon1.transform.rotation;

							poolBullet5 [i].SetActive (true);

							poolBullet5 [i].GetComponent<Rigidbody> ().isKinematic = false;

							break;
						}
					}
					allowedToFire = false;
				}
			} else {
				nosEffect = false;
			}
		}
	}

	public void onNosButtonDown(){

		nosEffect = true;
	}

	public void onNosButtonUp(){

		nosEffect = false;

	}

	/// <summary>
	/// Each call adds 500 units per second of velocity along the car's forward axis, whatever its
	/// mass.
	/// </summary>
	public void nosActivated(){

		if (nosEffect && buttonStatus) {
			mainCar.GetComponent<Rigidbody> ().AddForce (mainCar.transform.forward * 500f, ForceMode.VelocityChange);

			if (isBiker) {
				bikeGuy.ResetTrigger ("Accelerate");
				bikeGuy.SetTrigger ("Accelerate");
			}
		}
	}

	public void doWheelie(float f){

		// The rev sound plays only on the first call with the axis above zero; the flag resets once
		// the axis is back at zero, so holding the wheelie plays it once.
		if (m_Axis.GetValue > 0f && !playOnce) {
			playOnce = true;
			bikeAudioSource.clip = bikeWroom;
			bikeAudioSource.PlayOneShot (bikeWroom);
		} else if (m_Axis.GetValue <= 0f) {
			playOnce = false;
		}

		// Moves the axis toward f by at most 100 times deltaTime per call; with a 0.02 second step
		// that is 2 units, so it can go from 0 to 1 in one call.
		m_Axis.Update (Mathf.MoveTowards (m_Axis.GetValue, f, 100 * Time.deltaTime));
	}

	bool playOnce;

	/// <summary>
	/// Normal mode puts the car upright at x 2.5, y 12.5 and keeps its z so progress is not lost;
	/// test mode only lifts it by 3.5.
	/// </summary>
	public void resetCar(){

		if (!testMode) {
			mainCar.GetComponent<Rigidbody> ().isKinematic = true;
			mainCar.GetComponent<Rigidbody> ().isKinematic = false;
			mainCar.transform.position = new Vector3 (2.5f, 12.5f, mainCar.transform.position.z);
			mainCar.transform.rotation = Quaternion.identity;
		} else {
			mainCar.GetComponent<Rigidbody> ().isKinematic = true;
			mainCar.GetComponent<Rigidbody> ().isKinematic = false;
			mainCar.transform.position = new Vector3 (mainCar.transform.position.x, mainCar.transform.position.y + 3.5f, mainCar.transform.position.z);
			mainCar.transform.rotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Stops time behind the confirmation screen; onYes and onNo both set it back to 1, since
	/// timeScale carries over into the next scene.
	/// </summary>
	public void goHome()
	{
		Time.timeScale = 0;
		goBackScreen.SetActive (true);
	}

	public void onYes()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene ("MainMenu");
	}

	public void onNo()
	{
		goBackScreen.SetActive (false);
		Time.timeScale = 1;
	}

	/// <summary>
	/// Rewarded ad whose result handler restores health; if no ad is ready nothing happens.
	/// </summary>
	public void onWatchVideo(){

		var options = new ShowOptions { resultCallback = HandleShowResult };

		if (Advertisement.IsReady("rewardedVideo")) {
			Advertisement.Show("rewardedVideo", options);
		}
	}

	/// <summary>
	/// Rewarded ad whose result handler doubles the pending bonus.
	/// </summary>
	public void onWatchVideoDouble(){

		var options = new ShowOptions { resultCallback = HandleShowResultDouble };

		if (Advertisement.IsReady("rewardedVideo")) {
			Advertisement.Show("rewardedVideo", options);
		}
	}

	/// <summary>
	/// Plays a rewarded ad with no result handler, so it grants nothing here.
	/// </summary>
	public void onPlayVideo(){

		if (Advertisement.IsReady("rewardedVideo")) {
			Advertisement.Show("rewardedVideo");
		}
	}

	/// <summary>
	/// Toggles pause; FixedUpdate skips its main work while isPaused is set.
	/// </summary>
	public void onPause()
	{

		if (isPaused) {
			pauseScreen.SetActive (false);
			isPaused = false;
			Time.timeScale = 1;
		} else {
			pauseScreen.SetActive (true);
			isPaused = true;
			Time.timeScale = 0;
		}
	}

	public void onEarnedClose(){
		
		earnedBox.SetActive (false);
	}

	public void onEarnedOpen(){
	
		earnedBox.SetActive (true);
	}

	/// <summary>
	/// Adds the bonus, saves the new total and hides both bonus buttons so it can be claimed only
	/// once.
	/// </summary>
	public void getBonus(){
		dollars = dollars + (long)bonusEarned;
		dollarsCount.text = string.Empty + dollars;

		PlayerPrefs.SetString("Dollar", string.Empty + dollars);

		getButton.SetActive (false);
		watchButton.SetActive (false);
	}

	public void setBonus(){

		// Random.Range with int arguments excludes the upper bound: wave 3 gives 300 to 5999, and
		// wave 1 gives 100 to 249.
		if (currentWave > 1) {
			bonusEarned = UnityEngine.Random.Range (currentWave * 100, currentWave * 2 * 1000);
		} else {
			bonusEarned = UnityEngine.Random.Range (100, 250);
		}

		bonusText.text = "$" + bonusEarned;
	}
	public void HandleShowResultDouble(ShowResult result) {
		switch (result)
		{
		case ShowResult.Finished:
			// A finished ad doubles the bonus, 400 becoming 800, and hides the watch button so it
			// can be doubled only once.
			bonusEarned = bonusEarned * 2;
			bonusText.text = "$" + bonusEarned;
			watchButton.SetActive (false);
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	public void HandleShowResult(ShowResult result) {
		switch (result)
		{
		case ShowResult.Finished:
			onEarnedOpen ();

			// Heals by 25 capped at 100, even though the bar divides by carHealth.
			health += 25f;

			if (health > 100f) {
				health = 100f;
			}

			healthText.text = string.Empty + health+"%";
			healthBar.fillAmount = health / carHealth;
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	/// <summary>
	/// Reloading the scene resets all of this object's state; only PlayerPrefs values carry over.
	/// </summary>
	public void restartGame(){

		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
	}
}
