using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The game's scenes, built in code the way their scene files would hold them. Art and sound are
/// blank placeholders.
/// </summary>
public static class Scenes {
	// Layers, chosen with GameController's ignore list: the rider's box meets road triggers,
	// power-ups and ramps; the bike's body meets traffic; shells meet traffic only.
	const int Rider = 8, Traffic = 11, Pickups = 15, BikeBody = 16, Shells = 18;

	public static void Register() {
		SceneManager.Register(0, "Loader", () => Make("Loader").AddComponent<LoadMenu>());
		SceneManager.Register(1, "MainMenu", Menu);
		SceneManager.Register(2, "Race", () => Race(false));
		SceneManager.Register(3, "CountryTrack", () => Race(true));
		SceneManager.Register(4, "RaceTrack", () => Race(true));
		SceneManager.Register(5, "BikeSelection", BikeSelection);
	}

	static GameObject Make(string name, Transform parent = null, bool active = true, float x = 0f, float y = 0f, float z = 0f) {
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		o.SetActive(active);
		return o;
	}

	static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component {
		return Make(name, parent, active).AddComponent<T>();
	}

	static Text Label(string name, Transform parent, string text = "") {
		Text label = Make<Text>(name, parent);
		label.text = text;
		return label;
	}

	// A screen or box, hidden until opened; its title shows while it is open.
	static GameObject Panel(string name, Transform parent, string title) {
		GameObject panel = Label(name, parent, title).gameObject;
		panel.SetActive(false);
		return panel;
	}

	static Slider Bar(string name, Transform parent, UnityAction<Slider> onChange = null) {
		Slider slider = Make<Slider>(name, parent);
		if (onChange != null) {
			slider.onValueChanged.AddListener(v => onChange(slider));
		}
		return slider;
	}

	static AudioSource Sound(GameObject on, float clipSeconds) {
		AudioSource source = on.AddComponent<AudioSource>();
		source.clip = Clip(on.name + "Clip", clipSeconds);
		return source;
	}

	static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }

	static Sprite Picture(string name) { return new Sprite { name = name }; }

	static BoxCollider Box(GameObject on, int layer, float x, float y, float z) {
		on.layer = layer;
		BoxCollider box = on.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		return box;
	}

	static void Menu() {
		MenuHelper menu = Make<MenuHelper>("Menu");
		Transform canvas = Make("Canvas").transform;
		menu.dollarCount = Label("Dollars", canvas);
		menu.levelCount = Label("Level", canvas);
		menu.upgradeLevel = Label("Upgrade", canvas);
		menu.errorBox = Panel("NotEnoughMoney", canvas, "Not enough money");
		menu.earnedBox = Panel("Earned1000", canvas, "You earned $1000");
		menu.helpScreen = Panel("Help", canvas, "Help");
		menu.helpScreen.AddComponent<Animator>();
		menu.testSceneSelectionBox = Panel("TestModeBox", canvas, "Race track or country track");
		menu.testModeAnimator = menu.testSceneSelectionBox.AddComponent<Animator>();

		menu.audioSettingsBox = Panel("Audio", canvas, "Audio");
		menu.audioAnimator = menu.audioSettingsBox.AddComponent<Animator>();
		menu.musicSlider = Bar("MusicSlider", menu.audioSettingsBox.transform, menu.onMusicSliderChange);
		menu.sfxSlider = Bar("SfxSlider", menu.audioSettingsBox.transform, menu.onSfxSliderChange);
		menu.musicSource = Sound(Make("MenuMusic"), 120f);
		menu.sfxSource = Sound(Make("MenuSfx"), 0.5f);
		menu.sfxSource.enabled = false;

		menu.graphicsSettingsBox = Panel("Graphics", canvas, "Graphics and controls");
		menu.graphicsAnimator = menu.graphicsSettingsBox.AddComponent<Animator>();
		Transform graphics = menu.graphicsSettingsBox.transform;
		menu.graphicsSlider = Bar("QualitySlider", graphics, menu.onGraphicsChange);
		menu.controlsViewSlider = Bar("ControlSlider", graphics, menu.onControlChanged);
		menu.controls = Make<Image>("ControlPreview", graphics);
		menu.control1 = Picture("Buttons1");
		menu.control2 = Picture("Buttons2");
		menu.control3 = Picture("Buttons3");
		menu.control4 = Picture("Tilt");
		menu.savedText = Label("Saved", graphics, "Saved").gameObject;

		menu.garageSettingsBox = Panel("Garage", canvas, "Garage");
		menu.garageAnimator = menu.garageSettingsBox.AddComponent<Animator>();
		Transform garage = menu.garageSettingsBox.transform;
		menu.controlBox = Label("ControlTab", garage, "Control").gameObject;
		menu.controlBoxAnime = menu.controlBox.AddComponent<Animator>();
		menu.accelerationBox = Panel("AccelerationTab", garage, "Acceleration");
		menu.accelerateBoxAnime = menu.accelerationBox.AddComponent<Animator>();
		menu.stabilityBox = Panel("StabilityTab", garage, "Stability");
		menu.stabilityBoxAnime = menu.stabilityBox.AddComponent<Animator>();
		Transform control = menu.controlBox.transform, accel = menu.accelerationBox.transform, stability = menu.stabilityBox.transform;
		menu.steering = Bar("SteerAngle", control);
		menu.steeringText = Label("SteerAngleLevel", control);
		menu.steeringTextCost = Label("SteerAngleCost", control);
		menu.steeringHelper = Bar("SteerHelper", control);
		menu.steerHelperText = Label("SteerHelperLevel", control);
		menu.steerHelperTextCost = Label("SteerHelperCost", control);
		menu.torque = Bar("Torque", accel);
		menu.torqueText = Label("TorqueLevel", accel);
		menu.torqueTextCost = Label("TorqueCost", accel);
		menu.brakeTorqueControl = Bar("BrakeTorque", accel);
		menu.brakeTorqueText = Label("BrakeTorqueLevel", accel);
		menu.brakeTorqueTextCost = Label("BrakeTorqueCost", accel);
		menu.traction = Bar("Traction", accel);
		menu.tractionText = Label("TractionLevel", accel);
		menu.tractionTextCost = Label("TractionCost", accel);
		menu.weightDownForce = Bar("Downforce", stability);
		menu.downforceText = Label("DownforceLevel", stability);
		menu.downforceTextCost = Label("DownforceCost", stability);
		menu.slipControl = Bar("Slip", stability);
		menu.slipText = Label("SlipLevel", stability);
		menu.slipTextCost = Label("SlipCost", stability);

		menu.activeTurret = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			menu.activeTurret[i] = Make("ShowroomTurret" + (i + 1), null, false);
		}
		menu.selectBikeSceneNumber = 5;
	}

	static void BikeSelection() {
		Transform canvas = Make("Canvas").transform;
		GameObject free = Make("RedBike");
		free.AddComponent<BikeAvail>();
		GameObject paid = Make("BlackBike");
		BikeAvail black = paid.AddComponent<BikeAvail>();
		black.cost = 5000;
		black.priceTag = Label("BlackBikePrice", paid.transform, "$5000").gameObject;
		BikeSelectionMenu shop = Make<BikeSelectionMenu>("BikeShop");
		shop.hero = Make<Animator>("Hero");
		shop.bikes = new[] { free, paid };
		shop.AllObjects = new[] { free, paid };
		shop.menuSceneId = 1;
		shop.dollarCount = Label("Dollars", canvas);
		shop.buyButton = Label("BuyButton", canvas, "Buy").gameObject;
		shop.buyScreen = Panel("BuyScreen", canvas, "Buy this bike?");
		shop.lessMoney = Panel("LessMoney", canvas, "Not enough money");
		shop.earnedBox = Panel("Earned1000", canvas, "You earned $1000");
	}

	// The endless race, or with testMode a fixed track: no road triggers, pools or records.
	static void Race(bool testMode) {
		GameController gc = Make<GameController>("GameController");
		gc.testMode = testMode;
		gc.isBiker = true;

		GameObject bike = Make("Bike", null, true, 2.5f, 10.5f, 0f);
		Rigidbody bikeBody = bike.AddComponent<Rigidbody>();
		gc.mainCar = bike;
		gc.cc = bike.AddComponent<CarController>();
		gc.bikeAudioSource = Sound(bike, 1f);
		gc.bikeWroom = Clip("Wroom", 1f);
		gc.turretnAudioSource = Sound(Make("TurretAudio", bike.transform), 1f);
		gc.goingIn = Clip("GoingIn", 1f);
		gc.comeOut = Clip("ComeOut", 1f);
		gc.nosClip = Clip("Nos", 1f);
		Box(Make("TransparentBox", bike.transform, true, 0f, 0.5f, 1.5f), Rider, 3f, 3f, 3f).tag = "TransparentBox";
		MainCarCollide crash = Box(Make("BikeBody", bike.transform), BikeBody, 1.2f, 1.5f, 2.5f).gameObject.AddComponent<MainCarCollide>();
		crash.gc = gc;
		crash.mainCar = bikeBody;
		crash.soundEffect = Sound(crash.gameObject, 1f);
		crash.clipScratch = Clip("Scratch", 1f);
		crash.clipLowCrash = Clip("LowCrash", 1f);
		crash.clipBigCrash = Clip("BigCrash", 2f);
		crash.clipGameOver = Clip("GameOverSound", 3f);

		GameObject lean = Make("Lean", bike.transform);
		gc.bike1 = new[] { Make("RedBikeModel", lean.transform) };
		gc.bike2 = new[] { Make("BlackBikeModel", lean.transform) };
		gc.mainHero = Make("Rider", bike.transform);
		gc.bikeGuy = gc.mainHero.AddComponent<Animator>();
		gc.mainHip = Make("Hip", gc.mainHero.transform);
		gc.mainHip.AddComponent<Rigidbody>();
		Make("Spine", gc.mainHip.transform).AddComponent<Rigidbody>();

		gc.autoCam = Make<AutoCam>("Camera");
		gc.autoCam.m_Target = bike.transform;
		MoveBasedOnHorizontal steer = Make<MoveBasedOnHorizontal>("Steering", bike.transform);
		steer.mainBike = lean;
		steer.pivotOfCam = Make("CameraPivot", gc.autoCam.transform, true, 0f, 2f, -6f);
		steer.gameController = gc;
		steer.isBike = true;
		CheckBikeOnLoop ramp = Box(Make("LoopRamp", null, true, 0f, 10.5f, 600f), Pickups, 20f, 10f, 30f).gameObject.AddComponent<CheckBikeOnLoop>();
		ramp.mainBikeHorizontal = steer;
		ramp.autoCam = gc.autoCam;

		// Turret models on the bike; their cannons point the shells along the road.
		gc.turretPower = new GameObject[6];
		gc.turretAnimator = new Animator[6];
		for (int i = 0; i < 6; i++) {
			gc.turretPower[i] = Make(i == 1 ? "NosModel" : "Turret" + (i + 1), bike.transform, false);
			gc.turretAnimator[i] = gc.turretPower[i].AddComponent<Animator>();
		}
		GameObject Cannon(int turret, float x) {
			GameObject cannon = Make("Cannon", gc.turretPower[turret].transform, true, x, 0.8f, 1f);
			cannon.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
			return cannon;
		}
		gc.turret1Cannon1 = Cannon(0, -0.6f);
		gc.turret1Cannon2 = Cannon(0, 0.6f);
		gc.turret2Cannon1 = Cannon(2, 0f);
		gc.turret4Cannon1 = Cannon(3, 0f);
		gc.turret5Cannon1 = Cannon(4, 0f);
		gc.turret6Cannon1 = Cannon(5, 0f);

		gc.bigBlast = Make("BigBlast", null, false);
		gc.fire = Make("Fire", null, false);
		GameObject smallBlast = Make("SmallBlast", null, false);
		GameObject[] shells = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			shells[i] = Make("Shell" + (i + 1), null, false);
			shells[i].AddComponent<Rigidbody>();
			Box(shells[i], Shells, 0.5f, 0.5f, 0.5f);
			Damage25Percent shell = shells[i].AddComponent<Damage25Percent>();
			shell.gc = gc;
			shell.smallBlast = smallBlast;
			shell.bigBlast = gc.bigBlast;
			shell.fire = gc.fire;
		}
		gc.turret1Bullet1 = shells[0];
		gc.turret2Bullet = shells[1];
		gc.turret4Bullet = shells[2];
		gc.turret5Bullet = shells[3];
		gc.turret6Bullet = shells[4];
		gc.gotDollar = Make("DollarEffect", null, false);
		gc.gotDollar.AddComponent<GotDollarHit>().mainCar = bike;

		// Road pieces: a trigger across the road places the next piece 150 ahead.
		GameObject[] roads = new GameObject[7];
		string[] styles = { "Road1", "Road2", "RoadBegin1", "RoadBegin2", "Road3", "RoadBegin3", "FirstRoad" };
		for (int i = 0; i < 7; i++) {
			roads[i] = Make(styles[i], null, i == 6, 0f, 0f, i == 6 ? 20f : 0f);
			if (!testMode) {
				Box(Make("Trigger", roads[i].transform, true, 0f, 10.5f, 0f), Pickups, 40f, 10f, 6f).gameObject.AddComponent<AddNewRoad>().gc = gc;
			}
		}
		gc.roadStyle1 = roads[0];
		gc.roadStyle2 = roads[1];
		gc.roadStyleBegin1 = roads[2];
		gc.roadStyleBegin2 = roads[3];
		gc.roadStyle3 = roads[4];
		gc.roadStyleBegin3 = roads[5];
		gc.roadBlock = Make("RoadBlock", null, true, 0f, 10f, -50f);

		gc.buildings = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			gc.buildings[i] = Make("Building" + (i + 1), null, false, 0f, 15f, 0f);
			gc.buildings[i].AddComponent<buildingScript>().car = bike;
		}
		gc.carsObj = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			gc.carsObj[i] = Make(i < 7 ? "Car" + (i + 1) : "Cop" + (i - 6), null, false);
			MyHealth health = gc.carsObj[i].AddComponent<MyHealth>();
			health.mainCar = bike;
			health.isCop = i >= 7;
			GameObject body = Make("CarBody", gc.carsObj[i].transform);
			body.AddComponent<Rigidbody>();
			Box(body, Traffic, 2f, 1.5f, 4.5f);
			body.AddComponent<CarBrain>();
			body.AddComponent<CarsBrain>();
		}

		// Power-ups: grandparent placed by the road, a spinning parent, the catching child. The
		// last two are the ones the road places on their own (dollar, then health at low health).
		GameObject glow = Make("StarGlow", bike.transform, false);
		glow.AddComponent<Deactivate>();
		string[] powers = { "Turret1", "Turret3", "Turret4", "Turret5", "Turret6", "Nos", "Dollar", "Health" };
		gc.allPowers = new GameObject[powers.Length];
		for (int i = 0; i < powers.Length; i++) {
			gc.allPowers[i] = Make("PowerUp" + powers[i], null, false);
			GameObject spin = Make("Spin", gc.allPowers[i].transform);
			spin.AddComponent<PowerUpRotation>().reverse = i % 2 == 1;
			CatchPowers power = Box(Make("Catch", spin.transform), Pickups, 1.5f, 1.5f, 1.5f).gameObject.AddComponent<CatchPowers>();
			power.gc = gc;
			power.mainCar = bike;
			power.gotEffect = glow;
			typeof(CatchPowers).GetField("is" + powers[i]).SetValue(power, true);
		}

		Transform hud = Make("HUD").transform;
		gc.healthText = Label("Health", hud);
		gc.healthBar = Make<Image>("HealthBar", hud);
		gc.needle = Make<Image>("SpeedNeedle", hud);
		gc.speedFill = Make<Image>("SpeedFill", hud);
		gc.speedText = Label("Speed", hud);
		gc.currentTopSpeed = Label("TopSpeed", hud);
		gc.topSpeedFill = Make<Image>("TopSpeedFill", hud);
		gc.levelLabel = Label("Wave", hud, "1");
		gc.distanceCounter = Label("Distance", hud, "0");
		gc.dollarsCount = Label("Dollars", hud);
		gc.carUpgradeLevel = Make<Image>("UpgradeBar", hud);
		gc.carAccelLevel = Make<Image>("AccelBar", hud);
		gc.carControlLevel = Make<Image>("ControlBar", hud);
		gc.speedBox = Label("SpeedBox", hud, "Top speed up").gameObject;
		gc.highestBox = Panel("BestDistanceBox", hud, "Best distance");
		gc.highestCounter = Label("BestDistance", gc.highestBox.transform);
		gc.highestLevelBox = Panel("BestWaveBox", hud, "Best wave");
		gc.highestLevelCounter = Label("BestWave", gc.highestLevelBox.transform);
		gc.pauseButton = Label("PauseButton", hud, "Pause").gameObject;
		gc.controlView = new[] { Panel("Buttons1", hud, "Buttons 1"), Panel("Buttons2", hud, "Buttons 2"), Panel("Buttons3", hud, "Buttons 3"), Panel("TiltView", hud, "Tilt") };
		gc.pauseScreen = Panel("PauseScreen", hud, "Paused");
		gc.goBackScreen = Panel("GoHomeScreen", hud, "Go home?");
		gc.earnedBox = Panel("HealthEarned", hud, "You earned 25% health");
		gc.controlSelectionScreen = Panel("ChooseControls", hud, "Choose your controls");
		gc.gameOverScreen = Panel("GameOverScreen", hud, "Game over");
		Transform over = gc.gameOverScreen.transform;
		gc.bonusText = Label("Bonus", over);
		gc.getButton = Label("GetBonusButton", over, "Get bonus").gameObject;
		gc.watchButton = Label("DoubleBonusButton", over, "Watch an ad to double").gameObject;
		gc.gameOverWeaponsCollected = Label("WeaponsCollected", over);
		gc.gameOverWreckedCars = Label("WreckedCars", over);
		gc.gameOverWreckedCops = Label("WreckedCops", over);
		gc.gameOverMoneyCollected = Label("MoneyCollected", over);
		gc.gameOverLevelCount = Label("WavesReached", over);
		gc.gameOverDistanceCount = Label("MilesDriven", over);

		MusicController music = Make<MusicController>("Music");
		music.music = music.gameObject.AddComponent<AudioSource>();
		music.clips = new[] { Clip("Wave1Song", 90f), Clip("Wave2Song", 90f), Clip("Wave3Song", 90f) };
		music.gc = gc;
		Make<TakeScreenshot>("Screenshot");
	}
}
