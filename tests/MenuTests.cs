/*
 * Drives the main menu scene through its MenuHelper. Each test seeds PlayerPrefs, opens scene 1
 * through Menu, calls the handlers that the buttons, sliders and ad callback would call, and reads
 * the result back from saved preferences, named Text objects, active flags, audio sources and the
 * quality level. Preferences must be set before Menu is called, because the menu reads them as its
 * scene opens.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest {
	/// <summary>
	/// Opens scene 1 and runs its first frame, so the saved state has already been read when the
	/// helper comes back. Calling it again reloads the scene and reads the preferences anew.
	/// </summary>
	MenuHelper Menu() {
		Open(1);
		return Find<MenuHelper>();
	}

	[Fact]
	public void StartShowsTheSavedState() {
		PlayerPrefs.SetString("Dollar", "5000");
		PlayerPrefs.SetFloat("HighestLevel", 3f);
		PlayerPrefs.SetFloat("fullTorqueOverAllWheels", 2800f);
		PlayerPrefs.SetInt("Graphics", 1);
		PlayerPrefs.SetFloat("Music", 0.4f);
		PlayerPrefs.SetFloat("SFX", 0.6f);
		PlayerPrefs.SetInt("Control", 2);
		MenuHelper menu = Menu();
		Assert.Equal("5000", Shown("Dollars"));
		Assert.Equal("Level 3", Shown("Level"));
		// A saved torque of 2800 maps to level 2, so the next step costs 2 x 999 = 1998. Slip is
		// unset and stays at level 1, shown as 999 with a space after the sign.
		Assert.Equal("Level2/10", Shown("TorqueLevel"));
		Assert.Equal("$1998", Shown("TorqueCost"));
		Assert.Equal("$ 999", Shown("SlipCost"));
		// Seven upgrades of ten levels make 70. Torque at 2 and six others at 1 sum to 8, and 8/70
		// = 11.4 shows as 11%, so the percentage is cut, not rounded.
		Assert.Equal("Upgrade 11%", Shown("Upgrade"));
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(0.4f, menu.musicSource.volume);
		Assert.Equal(0.6f, menu.sfxSource.volume);
		// Control 2 picks the control2 sprite at start.
		Assert.Same(menu.control2, menu.controls.sprite);
	}

	[Fact]
	public void UpgradesRiseToTheCapAndMapBackAtStart() {
		PlayerPrefs.SetString("Dollar", "400000");
		string[] levels = { "BrakeTorqueLevel", "SteerHelperLevel", "TorqueLevel", "SlipLevel", "DownforceLevel", "SteerAngleLevel", "TractionLevel" };
		for (int level = 1; level <= 10; level++) {
			// Each start reads the saved values back through its lookup tables.
			MenuHelper menu = Menu();
			// Every pass checks all seven levels before buying. A level that failed to map back
			// from its saved value would break the next pass.
			Assert.All(levels, name => Assert.Equal("Level" + level + "/10", Shown(name)));
			foreach (Action buy in new Action[] { menu.onBrakeTorqueBuy, menu.onSteerHelperBuy, menu.onTorqueBuy, menu.onSlipBuy, menu.onDownForceBuy, menu.onSteerAngleBuy, menu.onTractionBuy }) {
				buy();
			}
		}
		// Levels 1 to 9 cost level x 999 each; level 10 buys nothing more.
		Assert.Equal("" + (400000 - 7 * 45 * 999), PlayerPrefs.GetString("Dollar"));
		// After ten passes all seven upgrades sit at level 10, so 70 of 70 shows 100%. The torque
		// cost label is empty at the cap.
		Assert.Equal("Upgrade 100%", Shown("Upgrade"));
		Assert.Equal("", Shown("TorqueCost"));
		Assert.Equal(30000f, PlayerPrefs.GetFloat("braketorque"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("tractionControl"));
	}

	[Fact]
	public void RefusedPurchaseCanBeMadeOnceTheMoneyIsThere() {
		MenuHelper menu = Menu();
		// With no Dollar saved, the counter shows 00000 while the stored string stays empty.
		Assert.Equal("00000", Shown("Dollars"));
		menu.onTorqueBuy();
		// A refused purchase opens the message, keeps the level and charges nothing.
		Assert.True(Active("NotEnoughMoney"));
		Assert.Equal("Level1/10", Shown("TorqueLevel"));
		Assert.Equal("", PlayerPrefs.GetString("Dollar"));
		// A finished ad credits 1000, so level 2 then costs 999 and leaves "1".
		menu.HandleShowResult(ShowResult.Finished);
		menu.onTorqueBuy();
		Assert.Equal("Level2/10", Shown("TorqueLevel"));
		Assert.Equal(2800f, PlayerPrefs.GetFloat("fullTorqueOverAllWheels"));
		Assert.Equal("1", PlayerPrefs.GetString("Dollar"));
	}

	[Fact]
	public void LoweredLevelRisesAgainWithoutACharge() {
		PlayerPrefs.SetString("Dollar", "2997");
		PlayerPrefs.SetFloat("steerHelper", 0.35f);
		MenuHelper menu = Menu();
		// Two buys take slip from 1 to 3 for 999 + 1998 = 2997, leaving 0. Lowering then drops
		// slip to 2, and drops the helper from 0.35 to 0.325.
		menu.onSlipBuy();
		menu.onSlipBuy();
		menu.onSlipLower();
		menu.onSteerHelperLower();
		// Levels 1, 1, 1, 1, 1, slip 2 and helper 2: 9 of 70.
		Assert.Equal("Upgrade 12%", Shown("Upgrade"));
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("sliplimit"));
		Assert.Equal(0.325f, PlayerPrefs.GetFloat("steerHelper"));
		// Raising slip back to a level already paid for costs nothing: the balance stays 0 and no
		// refusal appears. The cost label then shows the next step, 3 x 999.
		menu.onSlipBuy();
		Assert.False(Active("NotEnoughMoney"));
		Assert.Equal("0", PlayerPrefs.GetString("Dollar"));
		Assert.Equal("Level3/10", Shown("SlipLevel"));
		Assert.Equal("$ 2997", Shown("SlipCost"));
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("sliplimit"));
		Assert.Equal("Upgrade 14%", Shown("Upgrade"));
		Assert.Equal(7f / 40f, PlayerPrefs.GetFloat("SlipControl"));
	}

	[Fact]
	public void SettingsAreSavedAndApplied() {
		MenuHelper menu = Menu();
		menu.openGfx();
		// Setting a slider value is enough to save and apply it; no separate save call is needed.
		menu.graphicsSlider.value = 4f;
		menu.musicSlider.value = 0.3f;
		menu.sfxSlider.value = 0.2f;
		Assert.Equal(4, PlayerPrefs.GetInt("Graphics"));
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("Music"));
		Assert.Equal(0.3f, menu.musicSource.volume);
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("SFX"));
		Assert.True(menu.sfxSource.isPlaying);
		// The controls slider swaps the sprite at once, but Control is saved only when
		// saveControlVolume runs.
		menu.controlsViewSlider.value = 1f;
		Assert.Same(menu.control1, menu.controls.sprite);
		Assert.Equal(0, PlayerPrefs.GetInt("Control"));
		menu.saveControlVolume();
		Assert.Equal(1, PlayerPrefs.GetInt("Control"));
		Assert.True(Active("Saved"));
	}

	[Fact]
	public void PanelsOpenAndCloseAfterTheirAnimation() {
		MenuHelper menu = Menu();
		foreach ((Action open, Action close, string name) in new (Action, Action, string)[] {
			(menu.openGarage, menu.closeGarageMode, "Garage"), (menu.openAudio, menu.closeAudio, "Audio"),
			(menu.openGfx, menu.closeGraphics, "Graphics"), (menu.openHelp, menu.closeHelp, "Help"),
			(menu.startTestMode, menu.closeTestMode, "TestModeBox") }) {
			open();
			Assert.True(Active(name));
			close();
			// Closing plays an animation first: the panel is still active after 0.8 s and off once
			// a full second has passed.
			Engine.Run(0.8f);
			Assert.True(Active(name));
			Engine.Run(0.2f);
			Assert.False(Active(name));
		}
		// The two message panels open and close at once, with no wait.
		menu.onMessageOpen();
		menu.onEarnedOpen();
		Assert.True(Active("NotEnoughMoney") && Active("Earned1000"));
		menu.onMessageClose();
		menu.onEarnedClose();
		Assert.False(Active("NotEnoughMoney") || Active("Earned1000"));
		// Opening a garage tab closes the other two.
		menu.openGarage();
		string[] tabs = { "ControlTab", "AccelerationTab", "StabilityTab" };
		foreach ((Action open, string name) in new (Action, string)[] {
			(menu.tabOpenAccel, "AccelerationTab"), (menu.tabOpenStability, "StabilityTab"), (menu.tabOpenControl, "ControlTab") }) {
			open();
			// One second lets the tab animations finish before the active tabs are read.
			Engine.Run(1f);
			Assert.Equal(new[] { name }, tabs.Where(Active));
		}
	}

	[Fact]
	public void ButtonsLoadTheirScenes() {
		foreach ((Action<MenuHelper> press, string scene) in new (Action<MenuHelper>, string)[] {
			(m => m.startRaceMode(), "Race"), (m => m.startRaceTrack(), "RaceTrack"),
			(m => m.startCountryTrack(), "CountryTrack"), (m => m.takeToBikeSelection(), "BikeSelection") }) {
			// Each press leaves the menu for another scene, so the menu is reopened for every
			// case.
			press(Menu());
			Assert.Equal(scene, SceneManager.GetActiveScene().name);
		}
	}

	[Fact]
	public void OnlyAFinishedAdAddsMoney() {
		PlayerPrefs.SetString("Dollar", "2500");
		MenuHelper menu = Menu();
		// Before any ad is marked ready this call does nothing. After that, skipped and failed
		// results add no money and show no reward.
		menu.onWatchVideo();
		foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed }) {
			Advertisement.SetReady(true, result);
			menu.onWatchVideo();
		}
		Assert.Equal("2500", PlayerPrefs.GetString("Dollar"));
		Assert.False(Active("Earned1000"));
		Advertisement.SetReady(true, ShowResult.Finished);
		menu.onWatchVideo();
		// Only a finished result adds 1000, updates the counter and shows the reward panel.
		Assert.Equal("3500", PlayerPrefs.GetString("Dollar"));
		Assert.Equal("3500", Shown("Dollars"));
		Assert.True(Active("Earned1000"));
	}

	[Fact]
	public void PhonesShowTheAdAtLaunchAfterTheFirst() {
		Advertisement.SetReady(true, ShowResult.Finished);
		// The first open runs on the default platform. After the switch to Android, the first open
		// leaves the balance empty and the next one pays 1000 for a finished ad.
		Menu();
		Application.platform = RuntimePlatform.Android;
		Menu();
		Assert.Equal("", PlayerPrefs.GetString("Dollar"));
		Menu();
		Assert.Equal("1000", PlayerPrefs.GetString("Dollar"));
	}

	[Fact]
	public void QuitButtonAndEscapeQuit() {
		Menu().QuitGame();
		Assert.True(Application.quitRequested);
		// The flag is cleared so that the Escape path is checked on its own.
		Application.quitRequested = false;
		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.True(Application.quitRequested);
	}
}
