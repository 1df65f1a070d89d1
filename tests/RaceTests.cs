using UnityEngine;
using Xunit;

public class RaceTests : GameTest {
	[Fact]
	public void PassedTrafficCarIsReleased() {
		MyHealth passed = null, ahead = null;
		Build(() => {
			GameObject bike = new GameObject("Bike");
			bike.transform.position = new Vector3(0f, 0f, 125f);
			passed = Add<MyHealth>("Passed", new Vector3(0f, 0f, 4f));
			ahead = Add<MyHealth>("Ahead", new Vector3(0f, 0f, 6f));
			passed.mainCar = ahead.mainCar = bike;
		});
		Engine.Run(1.9f);
		Assert.True(passed.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.False(passed.gameObject.activeSelf);
		Assert.True(ahead.gameObject.activeSelf);
	}
}
