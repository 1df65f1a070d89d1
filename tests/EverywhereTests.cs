/*
 * Drives the game's scripts through the stub engine and checks what they leave behind. Each test
 * sets up objects inside Build, gives input through Input.PressKey, Input.SetAxis or host calls
 * such as ParticleSystem.Collide, then advances game time with Engine.Step or Engine.Run. The
 * asserts read transforms, active flags, files on disk and UI values.
 */
using System.IO;
using System.Linq;
using ProgressBar;
using ProgressBar.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EverywhereTests : GameTest {
	[Fact]
	public void F9WritesANewScreenshot() {
		// The scene is built with the temp folder as the current directory, so screenshots land
		// there. The finally block restores the old directory before deleting the folder, so later
		// tests do not run in a folder that is gone.
		string home = Directory.GetCurrentDirectory(), dir = Directory.CreateTempSubdirectory().FullName;
		Directory.SetCurrentDirectory(dir);
		try {
			// A screenshot1.png that already exists must be left as it is, so the capture has to
			// pick the next free number, screenshot2.png.
			File.WriteAllText("screenshot1.png", "kept");
			Build(() => Add<TakeScreenshot>("Camera"));
			// PressKey only queues the key. Input.BeginFrame moves it into the down set for one
			// frame, and EndFrame clears it.
			Input.PressKey(KeyCode.F9);
			Engine.Step();
			Engine.Step();
			Assert.Equal("kept", File.ReadAllText("screenshot1.png"));
			Assert.Equal(new[] { "screenshot1.png", "screenshot2.png" }, Directory.GetFiles(".").Select(Path.GetFileName).Order());
		} finally {
			Directory.SetCurrentDirectory(home);
			Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void MouseTurnsTheViewWithinItsLimits() {
		MouseLook look = null;
		Build(() => {
			look = Add<MouseLook>("Head");
			look.gameObject.AddComponent<Rigidbody>();
		});
		Input.SetAxis("Mouse X", 1f);
		Input.SetAxis("Mouse Y", 10f);
		Engine.Step();
		Assert.True(look.GetComponent<Rigidbody>().freezeRotation);
		// The expected yaw of 15 degrees comes from a mouse X of 1 in one frame.
		Assert.Equal(15f, look.transform.localEulerAngles.y, 2);
		// 300 is how eulerAngles shows a pitch of -60, because Degrees adds 360 to negative
		// angles. A mouse Y of 10 therefore stops at that angle.
		Assert.Equal(300f, look.transform.localEulerAngles.x, 2);
	}

	[Fact]
	public void TimedObjectsGoAndParticlesFollowScale() {
		GameObject glow = null, dollar = null, decal = null;
		ParticleSystem sparks = null;
		Build(() => {
			glow = Add<Deactivate>("Glow").gameObject;
			GotDollarHit hit = Add<GotDollarHit>("Dollar");
			hit.mainCar = new GameObject("Bike");
			hit.mainCar.transform.position = new Vector3(0f, 0f, 100f);
			dollar = hit.gameObject;
			decal = Add<DecalDestroyer>("Decal").gameObject;
			decal.GetComponent<DecalDestroyer>().lifeTime = 2f;
			sparks = Add<ParticleSystem>("Sparks");
			sparks.gameObject.AddComponent<ScaleParticles>();
			sparks.transform.localScale = new Vector3(2f, 2f, 2f);
		});
		Engine.Run(0.9f);
		Assert.True(glow.activeSelf && dollar.activeSelf);
		Assert.Equal(22.5f, dollar.transform.position.z, 2);
		// 3.464 is sqrt(12), the length of the (2, 2, 2) scale, times the default start size of 1.
		Assert.Equal(3.464f, sparks.startSize, 3);
		// Between 0.9 s and 1.1 s of game time, the glow and the dollar turn inactive. The decal,
		// whose lifeTime is 2, still exists at 1.1 s and is destroyed by 2.1 s.
		Engine.Run(0.2f);
		Assert.False(glow.activeSelf || dollar.activeSelf);
		Assert.True(decal);
		Engine.Run(1f);
		Assert.False(decal);
	}

	[Fact]
	public void ParticlesPutOutAFire() {
		ParticleSystem hose = null, flames = null, smoke = null;
		BoxCollider fire = null, wall = null;
		Build(() => {
			hose = Add<ParticleSystem>("Hose");
			hose.gameObject.AddComponent<ParticleCollision>();
			fire = Add<BoxCollider>("Fire");
			fire.gameObject.AddComponent<ExtinguishableFire>();
			flames = fire.gameObject.AddComponent<ParticleSystem>();
			smoke = Add<ParticleSystem>("Smoke");
			smoke.transform.parent = fire.transform;
			wall = Add<BoxCollider>("Wall");
		});
		Engine.Step();
		// The hit list holds the wall as well as the fire's own collider. Both the fire's
		// particles and the child smoke must stop.
		hose.Collide(fire.gameObject, wall, fire);
		Assert.False(flames.isPlaying);
		Assert.False(smoke.isPlaying);
	}

	[Fact]
	public void PlayerTakesAPowerUp() {
		CustomizablePowerUp data = null;
		GameObject player = null;
		Build(() => {
			data = Add<CustomizablePowerUp>("PowerUp");
			BoxCollider trigger = Add<BoxCollider>("Trigger");
			trigger.isTrigger = true;
			trigger.transform.parent = data.transform;
			trigger.gameObject.AddComponent<TakeablePowerUp>();
			player = Add<BoxCollider>("Player", new Vector3(0f, 0f, 5f)).gameObject;
		});
		// At z = 5, the unit box of the player does not overlap the trigger at the origin. The
		// power-up therefore survives this step, even before the tag is set.
		Engine.Step();
		Assert.True(data);
		player.tag = "Player";
		player.transform.position = Vector3.zero;
		Engine.Step();
		// Assert.False works on a destroyed object because Object's bool conversion treats
		// destroyed as null. The manager's list still holds that same reference.
		Assert.False(data);
		Assert.Equal(new[] { data }, Object.FindObjectOfType<PowerUpManager>().powerUps);
	}

	[Fact]
	public void ReversedPowerUpTurnsTheOtherWay() {
		PowerUpRotation turn = null, back = null;
		Build(() => {
			turn = Add<PowerUpRotation>("Turn");
			back = Add<PowerUpRotation>("Back");
			turn.rotationSpeed = back.rotationSpeed = 90f;
			back.reverse = true;
		});
		// At 90 degrees per second, 0.5 s gives 45. The reversed one turns -45, which
		// localEulerAngles reports as 315.
		Engine.Run(0.5f);
		Assert.Equal(45f, turn.transform.localEulerAngles.z, 2);
		Assert.Equal(315f, back.transform.localEulerAngles.z, 2);
	}

	[Fact]
	public void RadialBarEasesToItsClampedValueAndCompletesOnce() {
		ProgressRadialBehaviour bar = null;
		Text label = null;
		int completed = 0;
		Build(() => {
			bar = Add<ProgressRadialBehaviour>("Bar");
			label = Add<Text>("Label");
			Set(bar, "m_AttachedText", label);
			bar.ProgressSpeed = 1f;
			bar.TriggerOnComplete = true;
		});
		((OnCompleteEvent)Get(bar, "OnCompleteMethods")).AddListener(() => completed++);
		Engine.Step();
		bar.Value = 150f;
		// Setting 150 reads back as 100, so Value is clamped to 0..100 when it is set. Likewise,
		// -5 reads back as 0 at the end.
		Assert.Equal(100f, bar.Value);
		Engine.Run(0.5f);
		// With ProgressSpeed 1, the shown value reaches 50 after 0.5 s. The full bar at 1.5 s
		// raises OnComplete once.
		Assert.Equal("50 %", label.text);
		Assert.Equal(0, completed);
		Engine.Run(1f);
		Assert.Equal(1f, bar.GetComponent<Image>().fillAmount);
		Assert.Equal("100 %", label.text);
		Assert.Equal(1, completed);
		((IDecrementable)bar).DecrementValue(130f);
		((IIncrementable)bar).IncrementValue(30f);
		Engine.Run(1f);
		// 100 minus 130 would be -30, and adding 30 would give 0 %. Reading 30 % shows the value
		// is clamped to 0 before the increment. Completion is not raised again.
		Assert.Equal("30 %", label.text);
		Assert.Equal(1, completed);
		bar.Value = -5f;
		Assert.Equal(0f, bar.Value);
	}
}
