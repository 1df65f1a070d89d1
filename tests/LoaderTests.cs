using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoaderTests : GameTest {
	[Fact]
	public void StartOpensTheMainMenu() {
		SceneManager.Register(0, "Loader", () => new GameObject("Loader").AddComponent<LoadMenu>());
		SceneManager.Register(1, "MainMenu", () => new GameObject("Menu"));
		SceneManager.LoadScene(0);
		Engine.Step();
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}
}
