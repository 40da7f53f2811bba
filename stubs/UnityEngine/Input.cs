// Stand-in for Unity's Input: keys come from Host.Press.
namespace UnityEngine {
	public static class Input {
		public static bool GetKeyDown(KeyCode key){
			return Host.keys.Contains(key);
		}
	}
}
