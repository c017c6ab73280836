// Stand-in for Unity's SceneManager: a scene is its main camera carrying the MonoBehaviour named like the scene, filled as its prefab would be (engine stand-in).
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => EngineLoop.nextScene = sceneName;
	}
}
