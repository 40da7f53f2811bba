// Stand-in for Unity's KeyCode, with the keys the game reads.
namespace UnityEngine {
	public enum KeyCode {
		Escape,
		Q
	}
}
