// Stand-in for the AppLovin SDK (an ad service, not rebuilt): a cache makes that ad ready, a show of a
// ready ad logs it and uses it up, and a rewarded video is approved at once to the listener object.
using System.Collections.Generic;
using UnityEngine;

public static class AppLovin {
	internal static HashSet<string> ready = new HashSet<string>();
	private static string listener;

	public static void InitializeSdk(){
		Debug.Log("AppLovin initialised");
	}

	public static void SetUnityAdListener(string objectName){
		listener = objectName;
	}

	public static void PreloadInterstitial(){
		ready.Add("interstitial");
	}

	public static bool HasPreloadedInterstitial(){
		return ready.Contains("interstitial");
	}

	public static void ShowInterstitial(){
		Show("interstitial");
	}

	public static void LoadRewardedInterstitial(){
		ready.Add("rewarded video");
	}

	public static bool IsIncentInterstitialReady(){
		return ready.Contains("rewarded video");
	}

	public static void ShowRewardedInterstitial(){
		if(Show("rewarded video")){
			GameObject.Find(listener).SendMessage("onAppLovinEventReceived", "REWARDAPPROVEDINFO");
		}
	}

	private static bool Show(string ad){
		if(!ready.Remove(ad)){
			return false;
		}
		Debug.Log("AppLovin shows " + ad);
		return true;
	}
}
