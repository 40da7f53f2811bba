// Stand-in for the Chartboost SDK (an ad service, not rebuilt): a cache makes that ad ready, a show of a
// ready ad logs it and uses it up, and a rewarded video completes at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK {
	public static class Chartboost {
		public static Action<CBLocation, int> didCompleteRewardedVideo;
		internal static HashSet<string> ready = new HashSet<string>();

		public static void cacheInterstitial(CBLocation location){
			ready.Add("interstitial");
		}

		public static bool hasInterstitial(CBLocation location){
			return ready.Contains("interstitial");
		}

		public static void showInterstitial(CBLocation location){
			Show("interstitial");
		}

		public static void cacheRewardedVideo(CBLocation location){
			ready.Add("rewarded video");
		}

		public static bool hasRewardedVideo(CBLocation location){
			return ready.Contains("rewarded video");
		}

		public static void showRewardedVideo(CBLocation location){
			if(Show("rewarded video") && didCompleteRewardedVideo != null){
				didCompleteRewardedVideo(location, 0);
			}
		}

		private static bool Show(string ad){
			if(!ready.Remove(ad)){
				return false;
			}
			Debug.Log("Chartboost shows " + ad);
			return true;
		}
	}
}
