// Stand-in for Unity's Application: identifier is the player setting, OpenURL logs the address.
namespace UnityEngine {
	public static class Application {
		public static string identifier = "com.example.bubbles";

		public static void OpenURL(string url){
			Debug.Log("OpenURL " + url);
		}
	}
}
