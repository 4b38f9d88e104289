// A stand-in for the Unity engine's scene loading: it drops the current scene's objects and
// builds the named one from the scenes the host registered.
namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static void LoadScene (string sceneName) {
			Engine.LoadScene (sceneName);
		}
	}
}
