// Stand-in for Unity's Time: Host.Frame moves the clock.
namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
	}
}
