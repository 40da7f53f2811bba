// Stand-in for Unity's WaitForSeconds: Host resumes the coroutine once the time has passed.
namespace UnityEngine {
	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}
}
