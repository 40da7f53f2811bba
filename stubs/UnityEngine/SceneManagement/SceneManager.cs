// Stand-in for Unity's SceneManager: Host loads the scene in the next frame.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName){
			Host.pendingScene = sceneName;
		}

		public static Scene GetActiveScene(){
			return new Scene(Host.scene);
		}
	}
}
