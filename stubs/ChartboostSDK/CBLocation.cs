// Stand-in for Chartboost's CBLocation (an ad service, not rebuilt).
namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation();
	}
}
