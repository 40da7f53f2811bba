// Stand-in for Unity's WaitForFixedUpdate: Host resumes the coroutine in the next frame.
namespace UnityEngine {
	public class WaitForFixedUpdate {
	}
}
