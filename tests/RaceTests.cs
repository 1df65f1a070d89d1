using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;

public class RaceTests : GameTest {
	GameController gc;
	GameObject bike;

	// The race, with the controls already chosen on an earlier run.
	void Race() {
		PlayerPrefs.SetInt("FirstTime", 1);
		Open(2);
		gc = Find<GameController>();
		bike = gc.mainCar;
	}

	[Fact]
	public void PassedTrafficCarIsReleased() {
		MyHealth passed = null, ahead = null;
		Build(() => {
			GameObject rider = new GameObject("Bike");
			rider.transform.position = new Vector3(0f, 0f, 125f);
			passed = Add<MyHealth>("Passed", new Vector3(0f, 0f, 4f));
			ahead = Add<MyHealth>("Ahead", new Vector3(0f, 0f, 6f));
			passed.mainCar = ahead.mainCar = rider;
		});
		Engine.Run(1.9f);
		Assert.True(passed.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.False(passed.gameObject.activeSelf);
		Assert.True(ahead.gameObject.activeSelf);
	}

	[Fact]
	public void LoopRampStopsTheLeanWhileTouched() {
		Race();
		Input.SetAxis("Horizontal", 1f);
		bike.transform.position = new Vector3(2.5f, 10.5f, 600f);
		Engine.Run(0.2f);
		Assert.True(Find<AutoCam>().m_FollowTilt);
		Assert.Equal(0f, Named("Lean").transform.localEulerAngles.z);
		bike.transform.position = new Vector3(2.5f, 10.5f, 700f);
		Engine.Run(0.2f);
		Assert.False(Find<AutoCam>().m_FollowTilt);
		Assert.NotEqual(0f, Named("Lean").transform.localEulerAngles.z);
	}
}
