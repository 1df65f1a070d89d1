using UnityEngine.SceneManagement;

public static class LoadingScreenManager {
	/// <summary>
	/// Loads the scene with this build index.
	/// </summary>
	public static void LoadScene(int levelNum) {
		SceneManager.LoadScene(levelNum);
	}
}
