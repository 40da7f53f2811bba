/*
 * Shows interstitial and rewarded video ads from the Chartboost and AppLovin networks, or a
 * cross-promotion entry, through one persistent singleton that other code reaches by static
 * methods. Game-over and map-screen counters kept in PlayerPrefs decide when an interstitial is
 * due, and each one waits half a second and then alternates between cross-promotion and the
 * networks. AdsCompanyConfig picks the networks: 1 is both, 2 is Chartboost, 3 is AppLovin, and 4
 * is cross-promotion for interstitials. AnalyticsHandler overwrites the config and both ad counts
 * from the server reply. Rewarded readiness is polled in Update, and the stored OnFinish callback
 * runs when either network reports a completed reward.
 */
using UnityEngine;
using ChartboostSDK;
using System;
using System.Collections;
using System.Collections.Generic;

public class AdsManager : MonoBehaviour {
	public static AdsManager instance;
	
	/// <summary>
	/// One callback shared by all rewarded calls: each ShowRewardVideo replaces it, and either
	/// network's completion handler invokes it.
	/// </summary>
	private static Action OnFinish;
	/// <summary>
	/// Read in DelayShowAdSceneChange. Even values offer cross-promotion first and odd values go to
	/// the networks, e.g. 0 gives cross-promotion, 1 a network and 2 cross-promotion again.
	/// </summary>
	private static int toggleAd = 0;
	public int GameAdCount, MapAdCount, AdsCompanyConfig;
	
	/// <summary>
	/// Time.time of the last readiness poll for each network. Starting at 0 means the first poll
	/// happens once more than 5 seconds have passed.
	/// </summary>
	private float applovinCheckTime = 0, chartboostCheckTime = 0;
	/// <summary>
	/// Set by the polls in Update and cleared whenever a video from that network is shown, which
	/// restarts polling.
	/// </summary>
	private bool applovinVideoReady, chartboostVideoReady;
		
	void Awake(){
		// Defaults that hold until the server's "R" section is applied by AnalyticsHandler.
		AdsCompanyConfig = 1;
		GameAdCount = 2;
		MapAdCount = 5;
		toggleAd = 0;
		instance = this;
		DontDestroyOnLoad(this.gameObject);
		AppLovin.InitializeSdk();
	}
	
	void Start () {
		// AppLovin events are routed to this GameObject by its name, so they reach
		// onAppLovinEventReceived.
		AppLovin.SetUnityAdListener(this.name);
		Chartboost.didCompleteRewardedVideo += OnVideoShowen;
		CacheInter();
		CasheReward();
	}
 	
 	void Update(){
	 	// Each network is checked at most every 5 seconds and only while it is not ready. A
	 	// not-ready answer also requests a new load.
	 	if(!applovinVideoReady && Time.time - applovinCheckTime > 5){
 			applovinVideoReady = AppLovin.IsIncentInterstitialReady();
 			applovinCheckTime = Time.time;
 			if(!applovinVideoReady){
 				AppLovin.LoadRewardedInterstitial();
 			}
 		}
 		if(!chartboostVideoReady && Time.time - chartboostCheckTime > 5){
 			chartboostVideoReady = Chartboost.hasRewardedVideo( CBLocation.Default );
 			chartboostCheckTime = Time.time;
 			if(!chartboostVideoReady){
 				Chartboost.cacheRewardedVideo( CBLocation.Default );
 			}
 		}
 	}
 
	/// <summary>
	/// The persisted counter rises on every game over; GameAdCount 2 shows an ad on the 2nd, 4th,
	/// 6th game over. GameAdCount 0 shows none.
	/// </summary>
	public static void CheckShowGameOverAd(){
		int gameOverCount = PlayerPrefs.GetInt("goc");
		gameOverCount = gameOverCount + 1;
		PlayerPrefs.SetInt("goc", gameOverCount);
		
		// The >= 2 guard stops a first game over from matching when GameAdCount is 1, since 1 % 1
		// == 0.
		if(gameOverCount >= 2 && instance.GameAdCount > 0 && gameOverCount % instance.GameAdCount == 0){
			ShowInterstetial();
		}
	}
	
	/// <summary>
	/// Skipped while the rate-us prompt is up so two overlays never stack. The "msc" counter is
	/// incremented by PanelController on each map visit.
	/// </summary>
	public static void CheckShowAdMap(){
		
		if(RateUsScript.instance != null && RateUsScript.instance.IsShowingRateUs){
			return;
		}
		
		int mapScreenCount = PlayerPrefs.GetInt("msc");
		// Same pattern with MapAdCount 5: ads show at counts 5, 10 and 15. The counter is only
		// read here, never incremented.
		if(mapScreenCount >= 5 && instance.MapAdCount > 0 && mapScreenCount % instance.MapAdCount == 0){
			ShowInterstetial();
		}
	}
	
	private void CacheInter(){
		Chartboost.cacheInterstitial( CBLocation.Default );
		AppLovin.PreloadInterstitial();
	}
	
	private void CasheReward(){
		Chartboost.cacheRewardedVideo( CBLocation.Default );
		AppLovin.LoadRewardedInterstitial();
	}
	
	public static void ShowInterstetial(){
		// Without the cross-promotion singleton nothing is shown, not even a network ad.
		if(CrossPromotion.instance == null)return;
		
		// The coroutine runs on the singleton, so static callers need no component of their own.
		instance.StartCoroutine(instance.DelayShowAdSceneChange());
	}
 
 	private IEnumerator DelayShowAdSceneChange(){
 		yield return new WaitForSeconds(0.5f);
		

		// toggleAd advances even when no cross-promotion entry exists, so the alternation counts
		// attempts, not cross-promotion shows.
		bool showCP = toggleAd % 2 == 0 && CrossPromotion.instance.GetCP() != null;
		toggleAd ++;

 		if(showCP){
 			CrossPromotionAd.instance.Show(CrossPromotion.instance.GetCP());
			}
			else{
 			ShowAdsNetworkAd();
 		}
	}
	
	private void ShowAdsNetworkAd(){
		// Called by string name two seconds later to recache both networks' interstitials, so the
		// string must match the method name.
		instance.Invoke("CacheInter", 2f);
		bool applovinInterReady = AppLovin.HasPreloadedInterstitial();
		bool chartBoostInterReady = Chartboost.hasInterstitial(CBLocation.Default);
		
		
		// For configs 1 to 3, readiness decides first. If exactly one network is ready, it is
		// shown when the config allows it. If neither is ready, a random allowed one is tried. If
		// both are ready, control falls to the config branches below.
		if(AdsCompanyConfig < 4){
 				if(!chartBoostInterReady && applovinInterReady && CanShowApplovin()){
  					AppLovin.ShowInterstitial();
  					return;
				}
				if(chartBoostInterReady && !applovinInterReady && CanShowChartboost()){
					Chartboost.showInterstitial(CBLocation.Default);
					return;
				}
				if(!chartBoostInterReady && !applovinInterReady){  //if both not ready display which every one available purchased 
	 				// With config 2, a 0 draw fails CanShowApplovin and the else tries Chartboost.
	 				// With config 3, a 1 draw shows nothing.
	 				int showAd = UnityEngine.Random.Range(0, 2);
 					if(showAd == 0 && CanShowApplovin()){
						AppLovin.ShowInterstitial();
					}
					else if(CanShowChartboost()){
						Chartboost.showInterstitial(CBLocation.Default);
					}
					return;
 				}
 			} 
 			// Reached when both networks are ready, when the only ready network is disallowed by
 			// the config, or for config 4. These branches do not check readiness.
 			if(AdsCompanyConfig == 1){
 				int showAd = UnityEngine.Random.Range(0, 2);
 				if(showAd == 0){
					AppLovin.ShowInterstitial();
				}
				else
					Chartboost.showInterstitial(CBLocation.Default);
 			}
 			if(AdsCompanyConfig == 2){
 				Chartboost.showInterstitial(CBLocation.Default);
 			}
			if(AdsCompanyConfig == 3){
 				AppLovin.ShowInterstitial();
 			}
 			if(AdsCompanyConfig == 4){
 				CPdata data = CrossPromotion.instance.GetCP();
 				if(data != null){
					CrossPromotionAd.instance.Show(data);
				}
 			}
	}
	
	private bool CanShowChartboost(){
		return AdsCompanyConfig == 1 || AdsCompanyConfig == 2;
	}
	
	private bool CanShowApplovin(){
		return AdsCompanyConfig == 1 || AdsCompanyConfig == 3;
	}
	
	public static void ShowRewardVideo(Action onFinish){
		OnFinish = onFinish;
		// A snapshot of the flags polled in Update. The cases mirror ShowAdsNetworkAd, but the
		// random case for both networks unready applies only to config 1.
		bool applovinVideoReady = instance.applovinVideoReady;
		bool chartBoostVideoReady = instance.chartboostVideoReady;
		
		if(instance.AdsCompanyConfig < 4){
				if(!chartBoostVideoReady && applovinVideoReady && instance.CanShowApplovin()){
  					AppLovin.ShowRewardedInterstitial();
  					instance.applovinVideoReady = false;
  					return;
				}
				if(chartBoostVideoReady && !applovinVideoReady && instance.CanShowChartboost()){
					Chartboost.showRewardedVideo(CBLocation.Default);
					instance.chartboostVideoReady = false;
					return;
				}
				if(!chartBoostVideoReady && !applovinVideoReady && instance.AdsCompanyConfig == 1){  //if both not ready display which every one available purchased 
					int showAd = UnityEngine.Random.Range(0, 2);
 					if(showAd == 0){
						AppLovin.ShowRewardedInterstitial();
						instance.applovinVideoReady = false;
					}
					else{
						Chartboost.showRewardedVideo(CBLocation.Default);
						instance.chartboostVideoReady = false;
					}
					return;
				}
		} 
		// Config 4 takes the first block: one video from either network.
		if(instance.AdsCompanyConfig == 1 || instance.AdsCompanyConfig == 4){
 			int showAd = UnityEngine.Random.Range(0, 2);
 			if(showAd == 0){
				AppLovin.ShowRewardedInterstitial();
				instance.applovinVideoReady = false;
			}
			else{
				Chartboost.showRewardedVideo(CBLocation.Default);
				instance.chartboostVideoReady = false;
			}
 		}
 		else if(instance.AdsCompanyConfig == 2 || instance.AdsCompanyConfig == 4){
 			Chartboost.showRewardedVideo(CBLocation.Default);
 			instance.chartboostVideoReady = false;
 		}
		else if(instance.AdsCompanyConfig == 3 || instance.AdsCompanyConfig == 4){
 			instance.applovinVideoReady = false;
			AppLovin.ShowRewardedInterstitial();
 		}
	}
	
	/// <summary>
	/// Chartboost completion handler subscribed in Start. It runs the stored callback, then
	/// recaches rewarded videos from both networks after two seconds.
	/// </summary>
	private void OnVideoShowen(CBLocation location, int reward){
		if(OnFinish != null){
			OnFinish();
		}
		instance.Invoke("CasheReward", 2f);
	}
	
	/// <summary>
	/// Only events containing "REWARDAPPROVEDINFO" count as a completed reward; all other events
	/// are ignored.
	/// </summary>
	private void onAppLovinEventReceived(string ev){
		if(ev.Contains("REWARDAPPROVEDINFO")){
			if(OnFinish != null){
				OnFinish();
			}
			instance.Invoke("CasheReward", 2f);
		}
	}
}
