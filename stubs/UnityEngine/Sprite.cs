// Stand-in for Unity's Sprite: nothing is rendered.
namespace UnityEngine {
	public class Sprite : Object {
	}
}
