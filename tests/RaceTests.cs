/*
 * Drives the race scene (2) and a track scene through GameController. The tests cover tuning at
 * start, the controls chooser, the speed and distance display, road pooling, power-ups, turrets,
 * crashes, game over and bonuses, pausing, scene changes, leaning and music. Race opens a scene
 * and keeps its controller and bike in fields that later steps use. Place moves an object to x
 * 2.5, y 10.5 at a chosen z and enables it, which is how tests bring the bike onto road triggers
 * and objects against the bike. Engine.Run and Engine.Step advance time so that timed and physics
 * effects can be read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class RaceTests : GameTest {
	/// <summary>
	/// Set by Race; each call replaces them with the newly opened scene's controller and bike.
	/// </summary>
	GameController gc;
	GameObject bike;

	// The race (or a track), with the controls already chosen on an earlier run.
	void Race(int scene = 2) {
		// Without FirstTime the controls chooser opens and stops time, as
		// FirstRunAsksForTheControls shows.
		PlayerPrefs.SetInt("FirstTime", 1);
		Open(scene);
		gc = Find<GameController>();
		bike = gc.mainCar;
	}

	/// <summary>
	/// Positions the object before enabling it, so that when it turns on it is already at its new
	/// place.
	/// </summary>
	void Place(GameObject o, float z) {
		o.transform.position = new Vector3(2.5f, 10.5f, z);
		o.SetActive(true);
	}

	/// <summary>
	/// Counts only active clones, so shells that have been returned to the pool drop out of the
	/// count.
	/// </summary>
	int Shells(string name) { return Engine.Objects.Count(o => o.name == name + "(Clone)" && o.activeSelf); }

	[Fact]
	public void StartAppliesTheSavedTuningForBikeAndCar() {
		PlayerPrefs.SetFloat("steerHelper", 0.4f);
		PlayerPrefs.SetFloat("braketorque", 12000f);
		PlayerPrefs.SetFloat("fullTorqueOverAllWheels", 3000f);
		PlayerPrefs.SetFloat("tractionControl", 0.3f);
		PlayerPrefs.SetFloat("maxSteerAngle", 40f);
		PlayerPrefs.SetFloat("Accel", 0.3f);
		PlayerPrefs.SetInt("SelectedBike", 2);
		PlayerPrefs.SetFloat("HighestDistance", 2.5f);
		Race();
		// On the bike, helper 0.4 is kept, brake 12000 becomes 48000 (x4), torque 3000 becomes
		// 15000 (x5), traction 0.3 becomes 0 and steer angle 40 becomes 45.
		Assert.Equal(new[] { 0.4f, 48000f, 15000f, 0f, 45f }, new[] { gc.cc.m_SteerHelper, gc.cc.m_BrakeTorque, gc.cc.m_FullTorqueOverAllWheels, gc.cc.m_TractionControl, gc.cc.m_MaximumSteerAngle });
		Assert.True(Active("BlackBikeModel"));
		Assert.False(Active("RedBikeModel"));
		Assert.Equal(0.6f, gc.carAccelLevel.fillAmount);
		Assert.Equal("2.5 Miles", Shown("BestDistance"));
		Assert.Equal("100", Shown("TopSpeed"));
		// Start fills the pools: three Road3 clones and four Shell1 clones.
		Assert.Equal(3, Engine.Objects.Count(o => o.name == "Road3(Clone)"));
		Assert.Equal(4, Engine.Objects.Count(o => o.name == "Shell1(Clone)"));
		// The scene is loaded without a step so that isBiker can be cleared before the first
		// frame, which then takes the car path.
		SceneManager.LoadScene(2);
		Find<GameController>().isBiker = false;
		Engine.Step();
		CarController cc = Find<GameController>().cc;
		// The car keeps helper, brake, traction and steer angle as saved, and gets torque 3000 x
		// 1.3 = 3900.
		Assert.Equal(new[] { 0.4f, 12000f, 0.3f, 40f }, new[] { cc.m_SteerHelper, cc.m_BrakeTorque, cc.m_TractionControl, cc.m_MaximumSteerAngle });
		Assert.Equal(3900f, cc.m_FullTorqueOverAllWheels, 2);
	}

	[Fact]
	public void FirstRunAsksForTheControls() {
		Open(2);
		gc = Find<GameController>();
		Assert.True(Active("ChooseControls"));
		Assert.Equal(0f, Time.timeScale);
		// The first control button saves Control 2, restores time and closes the chooser.
		gc.onControl1Selected();
		Assert.Equal(2, PlayerPrefs.GetInt("Control"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("ChooseControls"));
		// Reopening skips the chooser because a choice is saved, and control 2 shows Buttons2.
		// Tilt saves 4 and swaps the views.
		Open(2);
		Assert.False(Active("ChooseControls"));
		Assert.True(Active("Buttons2"));
		Find<GameController>().onControlTiltSelected();
		Assert.Equal(4, PlayerPrefs.GetInt("Control"));
		Assert.True(Active("TiltView"));
		Assert.False(Active("Buttons2"));
	}

	[Fact]
	public void DrivingShowsSpeedDistanceWavesAndRecords() {
		PlayerPrefs.SetFloat("HighestDistance", 0.5f);
		PlayerPrefs.SetFloat("HighestLevel", 3f);
		Race();
		Input.SetAxis("Vertical", 1f);
		Engine.Run(1f);
		// One second at full throttle reaches the shown speed of 100 with full health.
		Assert.Equal("100", Shown("Speed"));
		Assert.Equal(0.45f, gc.speedFill.fillAmount, 3);
		Assert.Equal(245f, gc.needle.transform.rotation.eulerAngles.z, 1);
		Assert.Equal("100%", Shown("Health"));
		// At z 1201 the bike reaches wave 2, and the top speed rises from 100 to 115. The best
		// distance 0.74 is shown and saved, while HighestLevel stays 3 because wave 2 is below it.
		bike.transform.position = new Vector3(2.5f, 10.5f, 1201f);
		Engine.Step();
		Assert.Equal("2", Shown("Wave"));
		Assert.Equal("115", Shown("TopSpeed"));
		Assert.Equal(115f, gc.cc.m_Topspeed);
		Assert.Equal("0.74", Shown("Distance"));
		Assert.Equal("0.74 Miles", Shown("BestDistance"));
		Assert.Equal(0.74f, PlayerPrefs.GetFloat("HighestDistance"));
		Assert.Equal(3f, PlayerPrefs.GetFloat("HighestLevel"));
		// From 295 the raise at wave 4 stops at 300, and the wave record moves to 4.
		gc.cc.m_Topspeed = 295f;
		bike.transform.position = new Vector3(2.5f, 10.5f, 4000f);
		Engine.Run(0.1f);
		Assert.Equal(300f, gc.cc.m_Topspeed);
		Assert.Equal(4f, PlayerPrefs.GetFloat("HighestLevel"));
		Assert.Equal("4", Shown("BestWave"));
	}

	[Fact]
	public void RoadPlacesTheNextPieceAndReleasesWhatIsPassed() {
		Race();
		Input.SetAxis("Vertical", 1f);
		Engine.Run(1f);
		// After a second of driving, the next Road2 piece is placed at z 170, a building and a
		// traffic car at 210, and the dollar power-up is active.
		Assert.Equal(170f, gc.pooledRoad2[0].transform.position.z);
		Assert.True(gc.pooledRoad2[0].activeSelf);
		Assert.Contains(gc.buildings, b => b.activeSelf && b.transform.position.z == 210f);
		Assert.Contains(gc.carsObj, c => c.activeSelf && c.transform.position.z == 210f);
		Assert.True(Active("PowerUpDollar"));
		GameObject car = gc.carsObj.First(c => c.activeSelf);
		// A car whose body has dropped to y 5 is disabled within 0.6 s, and its child is put back
		// at zero so the pooled car returns aligned.
		car.transform.GetChild(0).position = new Vector3(2.5f, 5f, 210f);
		Engine.Run(0.6f);
		Assert.False(car.activeSelf);
		Assert.Equal(Vector3.zero, car.transform.GetChild(0).localPosition);
		Input.SetAxis("Vertical", 0f);
		bike.GetComponent<Rigidbody>().velocity = Vector3.zero;
		// With the bike stopped at z 201, the first road is released, a car is placed ahead and
		// the road block moves to z 150.
		Place(bike, 201f);
		Engine.Run(2.1f);
		Assert.False(Active("FirstRoad"));
		Assert.Contains(gc.carsObj, c => c.activeSelf && c.transform.position.z > 201f);
		Assert.Equal(150f, gc.roadBlock.transform.position.z);
		// At z 400, the piece at 170 and its building are released, no car behind z 280 stays
		// active and the road block moves to 300.
		Place(bike, 400f);
		Engine.Run(2.1f);
		Assert.False(gc.pooledRoad2[0].activeSelf);
		Assert.DoesNotContain(gc.buildings, b => b.activeSelf && b.transform.position.z == 210f);
		Assert.DoesNotContain(gc.carsObj, c => c.activeSelf && c.transform.position.z < 280f);
		Assert.Equal(300f, gc.roadBlock.transform.position.z);
	}

	[Fact]
	public void WaveChoosesTheRoadStyle() {
		// Waves 1 and 3 use Road2, wave 2 uses Road1, and 4 and above use Road3. With changeWave
		// set, the begin piece for the wave is used instead. Each case checks that exactly one
		// active road clone appears when the bike hits z 18.
		foreach ((int wave, bool begins, string piece) in new[] {
			(1, false, "Road2"), (2, false, "Road1"), (3, false, "Road2"), (4, false, "Road3"), (12, false, "Road3"),
			(2, true, "RoadBegin1"), (3, true, "RoadBegin2"), (12, true, "RoadBegin3") }) {
			Race();
			gc.currentWave = wave;
			gc.changeWave = begins;
			Named("FirstRoad").SetActive(false);
			Named("FirstRoad").SetActive(true);
			Place(bike, 18f);
			Engine.Step();
			Assert.Equal(new[] { piece + "(Clone)" }, Engine.Objects.Where(o => o.name.StartsWith("Road") && o.name.EndsWith("(Clone)") && o.activeSelf).Select(o => o.name));
		}
	}

	[Fact]
	public void FullPoolPlacesNoPiece() {
		Race();
		// Every pooled Road2 piece is active, so none is free. No piece is moved, but traffic is
		// still placed.
		foreach (GameObject piece in gc.pooledRoad2) {
			Place(piece, 5000f);
		}
		Place(bike, 18f);
		Engine.Step();
		Assert.All(gc.pooledRoad2, piece => Assert.Equal(5000f, piece.transform.position.z));
		Assert.Contains(gc.carsObj, c => c.activeSelf);
	}

	[Fact]
	public void PowerUpsGiveTheirEffect() {
		Race();
		void Take(string name) {
			Place(Named("PowerUp" + name), 1.5f);
			Engine.Step();
			Assert.False(Active("PowerUp" + name));
		}
		// Health rises from 90 to 100 and the star glow shows; the dollar pickup adds 100.
		gc.health = 90f;
		Take("Health");
		Assert.Equal(100f, gc.health);
		Assert.True(Active("StarGlow"));
		Take("Dollar");
		Assert.Equal("100", PlayerPrefs.GetString("Dollar"));
		// Each weapon pickup sets its turret number, with Nos as 2.
		foreach ((string name, int turret) in new[] { ("Turret1", 1), ("Nos", 2), ("Turret3", 3), ("Turret4", 4), ("Turret5", 5), ("Turret6", 6) }) {
			gc.currentActiveTurret = 0;
			Take(name);
			Assert.Equal(turret, gc.currentActiveTurret);
		}
		// A pickup taken while turret 6 is active leaves 6 in place but still counts, giving seven
		// weapons collected.
		Take("Turret1");
		Assert.Equal(6, gc.currentActiveTurret);
		Assert.Equal(7f, gc.weaponsCollected);
		// A power-up left at z 900 is still active after 14.9 s and gone by 15.1 s.
		Place(Named("PowerUpNos"), 900f);
		Engine.Run(14.9f);
		Assert.True(Active("PowerUpNos"));
		Engine.Run(0.2f);
		Assert.False(Active("PowerUpNos"));
	}

	[Fact]
	public void TurretFiresPooledShellsUntilThePowerEnds() {
		PlayerPrefs.SetFloat("PowerPeriod", 3f);
		Race();
		gc.currentActiveTurret = 1;
		Engine.Run(0.5f);
		Assert.True(Active("Turret1"));
		// Two fire calls give two active shells and set the rider's Fire trigger. F then brings
		// the count to 4, while N adds no shell.
		gc.buttonDown();
		gc.fireButton();
		gc.fireButton();
		Assert.Equal(2, Shells("Shell1"));
		Assert.True(gc.bikeGuy.HasTrigger("Fire"));
		Engine.Run(0.5f);
		Input.PressKey(KeyCode.F);
		Engine.Step();
		Assert.Equal(4, Shells("Shell1"));
		Engine.Run(0.5f);
		Input.PressKey(KeyCode.N);
		Engine.Step();
		Assert.Equal(4, Shells("Shell1"));
		// By 3.5 s after the turret was set, past the 3 s PowerPeriod, the turret returns to 0 and
		// its animator gets Done.
		Engine.Run(2f);
		Assert.Equal(0, gc.currentActiveTurret);
		Assert.True(gc.turretAnimator[0].HasTrigger("Done"));
	}

	[Fact]
	public void NosBoostsWhileHeldAndRResetsTheBike() {
		Race();
		gc.currentActiveTurret = 2;
		Rigidbody body = bike.GetComponent<Rigidbody>();
		body.velocity = new Vector3(0f, 0f, 10f);
		gc.buttonDown();
		gc.fireButton();
		Engine.Step();
		// Up to the top speed, 100 mph.
		Assert.Equal(44.7f, body.velocity.z, 1);
		gc.buttonUp();
		// Once released, the speed follows the throttle axis: 0.5 gives half of 44.7.
		Input.SetAxis("Vertical", 0.5f);
		Engine.Step();
		Assert.Equal(22.35f, body.velocity.z, 1);
		// R sets a toppled bike upright and raises it to y 12.5.
		bike.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
		Input.PressKey(KeyCode.R);
		Engine.Step();
		Assert.Equal(12.5f, bike.transform.position.y, 1);
		Assert.Equal(0f, bike.transform.rotation.eulerAngles.z);
	}

	[Fact]
	public void ShellsWreckACarAndPayItsHealth() {
		Race();
		GameObject cop = gc.carsObj.Last();
		Place(cop, 30f);
		gc.currentActiveTurret = 3;
		Engine.Run(0.5f);
		// Each shell takes 25 of 100.
		for (int shot = 1; shot <= 3; shot++) {
			gc.buttonDown();
			gc.fireButton();
			Engine.Run(0.5f);
			Assert.Equal(100 - 25 * shot, cop.GetComponent<MyHealth>().health);
		}
		// The fourth hit wrecks the car. It is disabled with its health restored to 100, counted
		// as a cop and paid 100, and one dollar pickup appears behind it.
		gc.fireButton();
		Engine.Run(0.9f);
		Assert.False(cop.activeSelf);
		Assert.Equal(100, cop.GetComponent<MyHealth>().health);
		Assert.Equal(new[] { 0f, 1f }, new[] { gc.carsWrecked, gc.copsWrecked });
		Assert.Equal(100, gc.dollars);
		GameObject dollar = gc.gotDollarsPool.Single(d => d.activeSelf);
		Assert.True(dollar.transform.position.z < 29f);

		// Two shells enabled 1.6 s before they hit: the car is still removed, counted and paid once.
		Place(cop, 40f);
		cop.GetComponent<MyHealth>().health = 25;
		GameObject[] late = Engine.Objects.Where(o => o.name.EndsWith("(Clone)") && o.GetComponent<Damage25Percent>() && !o.activeSelf).Take(2).ToArray();
		for (int i = 0; i < 2; i++) {
			late[i].transform.position = new Vector3(0f, 100f, 40f + 5f * i);
			late[i].SetActive(true);
		}
		Engine.Run(1.6f);
		for (int i = 0; i < 2; i++) {
			late[i].transform.position = new Vector3(2.5f, 10.5f, 38.5f + 3f * i);
		}
		// Two hits on a car with 25 health remove it once, so the count and the pay rise by one
		// car only.
		Engine.Run(0.6f);
		Assert.False(cop.activeSelf);
		Assert.Equal(new[] { 0f, 2f }, new[] { gc.carsWrecked, gc.copsWrecked });
		Assert.Equal(200, gc.dollars);
	}

	// Crashes into a traffic car at this speed; returns the health it cost.
	float Crash(float metresPerSecond) {
		float before = gc.health;
		Rigidbody body = bike.GetComponent<Rigidbody>();
		body.velocity = new Vector3(0f, 0f, metresPerSecond);
		Place(gc.carsObj[0], bike.transform.position.z + metresPerSecond * Engine.FrameSeconds);
		Engine.Step();
		gc.carsObj[0].SetActive(false);
		body.velocity = Vector3.zero;
		Engine.Step();
		return before - gc.health;
	}

	[Fact]
	public void CrashesCostHealthBySpeedAndImpactOnceASecond() {
		Race();
		// The raised top speed keeps 50 m/s (112 mph) from being capped at the default 100 mph.
		gc.cc.m_Topspeed = 300f;
		// Own speed band (mph) plus impact band (m/s): 112 mph 25 + 20, 89 mph 20 + 4, 45 mph 8 + 4.
		foreach ((float speed, float cost) in new[] { (50f, 45f), (40f, 24f), (20f, 12f), (5f, 4f), (3f, 0f) }) {
			gc.health = 100f;
			// Waiting 1.1 s clears the once-a-second limit before each crash.
			Engine.Run(1.1f);
			Assert.Equal(cost, Crash(speed));
		}
		// A crash within the same second costs nothing. After a wait, an 80 m/s crash takes all
		// 100 and plays the game over clip.
		Assert.Equal(0f, Crash(50f));
		Engine.Run(1.1f);
		Assert.Equal(100f, Crash(80f));
		Assert.Equal(0f, gc.health);
		Assert.Same(Find<MainCarCollide>().clipGameOver, Find<MainCarCollide>().soundEffect.clip);
	}

	[Fact]
	public void GameOverShowsTheRunAndPaysTheBonus() {
		PlayerPrefs.SetString("Dollar", "500");
		Race();
		gc.currentWave = 3;
		gc.weaponsCollected = 2f;
		gc.health = 0f;
		// At zero health the run ends: a blast appears, and the rider is detached with its
		// animator off and its hip under physics, which the camera now follows.
		Engine.Step();
		Assert.True(gc.gameOver);
		Assert.True(Active("BigBlast(Clone)"));
		Assert.Null(gc.mainHero.transform.parent);
		Assert.False(gc.mainHero.GetComponent<Animator>().enabled);
		Assert.Same(gc.mainHip.transform, gc.autoCam.m_Target);
		Assert.False(gc.mainHip.GetComponent<Rigidbody>().isKinematic);
		// Four seconds later the game over screen shows the wave, weapons and wrecked cars.
		Engine.Run(4f);
		Assert.True(Active("GameOverScreen"));
		Assert.False(Active("PauseButton"));
		Assert.Equal(new[] { "3", "2", "0" }, new[] { Shown("WavesReached"), Shown("WeaponsCollected"), Shown("WreckedCars") });
		int bonus = int.Parse(Shown("Bonus").Substring(1));
		// A skipped ad leaves the bonus unchanged; a finished one doubles it. getBonus pays the
		// doubled sum and hides both bonus buttons.
		Advertisement.SetReady(true, ShowResult.Skipped);
		gc.onWatchVideoDouble();
		Advertisement.SetReady(true, ShowResult.Finished);
		gc.onWatchVideoDouble();
		Assert.Equal("$" + 2 * bonus, Shown("Bonus"));
		gc.getBonus();
		Assert.Equal("" + (500 + 2 * bonus), PlayerPrefs.GetString("Dollar"));
		Assert.False(Active("GetBonusButton") || Active("DoubleBonusButton"));
		// The revive ad brings health back to 25% and shows its notice.
		gc.onWatchVideo();
		Assert.Equal("25%", Shown("Health"));
		Assert.True(Active("HealthEarned"));
	}

	[Fact]
	public void BonusRangeGrowsWithTheWave() {
		Race();
		// Wave 1 gives 100 to 249 and wave 3 gives 300 to 5999. Across 300 draws, the spread must
		// cover at least 90% of each range.
		foreach ((int wave, int low, int high) in new[] { (1, 100, 249), (3, 300, 5999) }) {
			gc.currentWave = wave;
			int[] seen = Enumerable.Range(0, 300).Select(i => {
				gc.setBonus();
				return int.Parse(Shown("Bonus").Substring(1));
			}).ToArray();
			Assert.All(seen, bonus => Assert.InRange(bonus, low, high));
			Assert.True(seen.Max() - seen.Min() > (high - low) * 0.9f);
		}
	}

	[Fact]
	public void FallingEndsTheRaceButNotATrack() {
		Race(3);
		// On the track a fall to y -6 does not end the run, and the bike is set back at y 5.
		// resetCar places it at y 8.5. In the race, y -1 ends the run.
		Place(bike, 50f);
		bike.transform.position = new Vector3(2.5f, -6f, 50f);
		Engine.Step();
		Assert.False(gc.gameOver);
		Assert.Equal(5f, bike.transform.position.y, 1);
		gc.resetCar();
		Assert.Equal(8.5f, bike.transform.position.y, 1);
		Race();
		bike.transform.position = new Vector3(2.5f, -1f, 50f);
		Engine.Step();
		Assert.True(gc.gameOver);
	}

	[Fact]
	public void PauseGoHomeAndRestart() {
		Race();
		Input.SetAxis("Vertical", 1f);
		// While paused, the bike stays put for a second under full throttle; after unpausing, one
		// step moves it.
		gc.onPause();
		Vector3 at = bike.transform.position;
		Engine.Run(1f);
		Assert.Equal(at, bike.transform.position);
		Assert.True(Active("PauseScreen"));
		gc.onPause();
		Assert.False(Active("PauseScreen"));
		Engine.Step();
		Assert.NotEqual(at, bike.transform.position);
		// The home prompt stops time and No resumes it. Restart reloads Race with a new
		// controller, and Yes goes to the main menu with time running.
		gc.goHome();
		Assert.True(Active("GoHomeScreen"));
		Assert.Equal(0f, Time.timeScale);
		gc.onNo();
		Assert.False(Active("GoHomeScreen"));
		Assert.Equal(1f, Time.timeScale);
		gc.restartGame();
		Assert.Equal("Race", SceneManager.GetActiveScene().name);
		Assert.NotSame(gc, Find<GameController>());
		Find<GameController>().goHome();
		Find<GameController>().onYes();
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void BikeLeansByTiltOrButtonsAndDoesWheelies() {
		// The same left input leans the bike 21 degrees and shifts the camera by -0.2 under tilt
		// (0). Under buttons (2) it leans 25 degrees and shifts the camera by -1.
		foreach ((int control, float lean, float camera) in new[] { (0, 21f, -0.2f), (2, 25f, -1f) }) {
			PlayerPrefs.SetInt("Control", control);
			Race();
			Input.SetAxis("Horizontal", -0.2f);
			Engine.Run(2f);
			Assert.Equal(lean, Named("Lean").transform.localEulerAngles.z, 0);
			Assert.Equal(camera, Named("CameraPivot").transform.localPosition.x, 2);
		}
		// Two wheelie calls leave the Wheelie axis at 1 and switch the engine clip.
		gc.doWheelie(1f);
		gc.doWheelie(1f);
		Assert.Equal(1f, CrossPlatformInputManager.GetAxis("Wheelie"));
		Assert.Same(gc.bikeWroom, gc.bikeAudioSource.clip);
	}

	[Fact]
	public void LoopRampStopsTheLeanWhileTouched() {
		Race();
		Input.SetAxis("Horizontal", 1f);
		// At z 600 the camera follows tilt and the lean stays 0 even with full steering. At z 700
		// both return to normal.
		Place(bike, 600f);
		Engine.Run(0.2f);
		Assert.True(Find<AutoCam>().m_FollowTilt);
		Assert.Equal(0f, Named("Lean").transform.localEulerAngles.z);
		Place(bike, 700f);
		Engine.Run(0.2f);
		Assert.False(Find<AutoCam>().m_FollowTilt);
		Assert.NotEqual(0f, Named("Lean").transform.localEulerAngles.z);
	}

	[Fact]
	public void MusicPlaysByWaveAtTheSavedVolume() {
		PlayerPrefs.SetFloat("Music", 0.5f);
		PlayerPrefs.SetInt("FirstTime", 1);
		// The scene is loaded without a step so that clip lengths can be set to 1 s before the
		// first frame.
		SceneManager.LoadScene(2);
		MusicController music = Find<MusicController>();
		foreach (AudioClip clip in music.clips) {
			clip.length = 1f;
		}
		Engine.Step();
		Assert.Equal(0.5f, music.music.volume);
		// Wave 1 plays the second clip at the saved volume. After a 1 s clip ends at wave 3, the
		// first clip plays.
		Assert.Same(music.clips[1], music.music.clip);
		Find<GameController>().currentWave = 3;
		Engine.Run(1.1f);
		Assert.Same(music.clips[0], music.music.clip);
	}
}
