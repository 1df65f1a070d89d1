/*
 * Opening scene 0 must switch to the main menu scene and bring up its menu helper.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoaderTests : GameTest {
	[Fact]
	public void StartOpensTheMainMenu() {
		Open(0);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.NotNull(Find<MenuHelper>());
	}
}
