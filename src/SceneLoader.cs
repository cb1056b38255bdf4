/*
 * Loads a scene by name through Unity's SceneManager.
 */
using UnityEngine.SceneManagement;

public static class SceneLoader
{
	public static void LoadScene(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
	}
}
