// Stand-in for Unity's AudioClip: no sound is played.
namespace UnityEngine {
	public class AudioClip : Object {
	}
}
