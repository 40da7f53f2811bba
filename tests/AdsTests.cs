using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdsTests : GameTest {
	[Fact]
	public void StartCachesBothNetworksAndPollsReadinessEvery5Seconds(){
		Assert.Contains("AppLovin initialised", Host.Log);
		Assert.True(Chartboost.hasInterstitial(CBLocation.Default) && Chartboost.hasRewardedVideo(CBLocation.Default));
		Assert.True(AppLovin.HasPreloadedInterstitial() && AppLovin.IsIncentInterstitialReady());
		AdsManager.instance.AdsCompanyConfig = 2;
		Host.Frame(5.1f);
		AdsManager.ShowRewardVideo(null);
		Host.Frame(2.5f);
		Host.Frame(0.5f);
		// Chartboost is cached again by now, but not polled again yet; config 2 does not allow AppLovin.
		AdsManager.ShowRewardVideo(null);
		Assert.Equal(new[] { "Chartboost shows rewarded video", "Chartboost shows rewarded video" }, Host.Log.FindAll(line => line.Contains(" shows ")));
	}

	[Fact]
	public void GameOverAdShowsOnEverySecondGameOver(){
		List<int> shown = new List<int>();
		for(int i = 0; i < 4; i++){
			AdsManager.CheckShowGameOverAd();
			Host.Frame(0.6f);
			shown.Add(Count("shows interstitial"));
		}
		Assert.Equal(new[] { 0, 1, 1, 2 }, shown);
		Assert.Equal(4, PlayerPrefs.GetInt("goc"));
		AdsManager.instance.GameAdCount = 0;
		AdsManager.CheckShowGameOverAd();
	}

	[Fact]
	public void MapAdShowsOnEveryFifthVisitButNotOverRateUs(){
		List<int> shown = new List<int>();
		for(int visit = 0; visit < 10; visit++){
			SceneManager.LoadScene("Map");
			Host.Frame(0.1f);
			Host.Frame(0.6f);
			shown.Add(Count("shows interstitial"));
		}
		Assert.Equal(new[] { 0, 0, 0, 0, 1, 1, 1, 1, 1, 2 }, shown);
		AdsManager.instance.MapAdCount = 0;
		AdsManager.CheckShowAdMap();
		RateUsScript.instance.Show();
		AdsManager.CheckShowAdMap();
		Host.Frame(0.6f);
		Assert.Equal(2, Count("shows interstitial"));
	}

	[Fact]
	public void InterstitialAlternatesCrossPromotionWithTheConfiguredNetwork(){
		SceneManager.LoadScene("Map");
		Host.Frame(0.1f);
		CrossPromotion.instance.CPdatas.Add(new CPdata { package = "com.example.racer" });
		AdsManager.instance.AdsCompanyConfig = 3;
		AdsManager.ShowInterstetial();
		Host.Frame(0.4f);
		Assert.Null(PanelController.instance.CurrentlyIn);
		Host.Frame(0.2f);
		Assert.Same(CrossPromotionAd.instance, PanelController.instance.CurrentlyIn);
		CrossPromotionAd.instance.Close();
		AdsManager.ShowInterstetial();
		Host.Frame(0.6f);
		Assert.Equal("AppLovin shows interstitial", Host.Log[^1]);
		// Next but one: only Chartboost is ready, and config 3 does not allow it.
		AdsManager.ShowInterstetial();
		AdsManager.ShowInterstetial();
		Host.Frame(0.6f);
		Assert.Equal(1, Count(" shows "));
		CrossPromotionAd.instance.Close();
		AdsManager.instance.AdsCompanyConfig = 4;
		AdsManager.ShowInterstetial();
		Host.Frame(0.6f);
		Assert.Same(CrossPromotionAd.instance, PanelController.instance.CurrentlyIn);
		CrossPromotionAd.instance.Close();
		Object.Destroy(CrossPromotion.instance);
		AdsManager.ShowInterstetial();
		Host.Frame(0.6f);
		Assert.Null(PanelController.instance.CurrentlyIn);
	}

	[Fact]
	public void RewardedVideoShowsOneVideoRewardsOnceAndCachesAgain(){
		Host.Frame(5.1f);
		AdsManager.instance.AdsCompanyConfig = 4;
		int rewards = 0;
		AdsManager.ShowRewardVideo(() => rewards++);
		Assert.Equal((1, 1), (rewards, Count("shows rewarded video")));
		Host.Frame(2.1f);
		Assert.True(Chartboost.hasRewardedVideo(CBLocation.Default) && AppLovin.IsIncentInterstitialReady());
	}
}
