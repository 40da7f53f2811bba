/*
 * Reports app start-up, level results and cross-promotion clicks to a stats server as form POSTs,
 * and applies the start-up reply to game settings. A start-up report goes out one frame after
 * Start and again every hour. Its reply is split into sections that raise the update flag, refill
 * CrossPromotion's list, and set rate-us, ad-frequency and offer values, including AdsManager's
 * counts and config. Play time and offer timing use Unix timestamps in seconds, with the install
 * time stored once under "instme". Every request goes through the ServerCall coroutine, which
 * hands the reply text or an error to optional callbacks.
 */
using UnityEngine;
using SimpleJSON;
using System;
using System.Collections;

public class AnalyticsHandler : MonoBehaviour {
	public string baseUrl = "https://stats.example/";
	public static AnalyticsHandler instance;
	/// <summary>
	/// "1" marks the ID as not yet read. GetAndroidId replaces it with the device value on its
	/// first call and returns the cached value after that.
	/// </summary>
	string AndroidId =  "1";
	public bool NewVersionAvailable = false;
	
	/// <summary>
	/// Empty until an "R" section arrives, so GetRatePhrase returns an empty string before then.
	/// </summary>
	public string[] RateUsPhrases = new string[0];
	
	public bool RewardRateActive;
	/// <summary>
	/// Play-time threshold in minutes, compared by RateTimePassed against GetPlayTime.
	/// </summary>
	public int RewardRateTime;
	
	public event Action OnDataStart, OnDataFinish;
	
	/// <summary>
	/// Minimum number of minutes between special offers, measured from the "offertime" timestamp.
	/// </summary>
	private int minutesToNextOffer;
	private bool activeIap;
	
	private float refreshTime;
	
	void Awake(){
		instance = this;
		
		// A zero value means no install time is stored yet, so the first run records the current
		// timestamp and later runs keep it.
		if(PlayerPrefs.GetInt("instme") == 0){
			PlayerPrefs.SetInt("instme", GetTimeStamp());
		}
	}
	// Use this for initialization
	void Start () {
		StartCoroutine(DelayStart());
	}
	
	void Update(){
		// Time.time is in seconds, so a refresh goes out every 3600 seconds. The first request
		// comes from DelayStart instead.
		if(Time.time - refreshTime > 60 * 60){
			refreshTime = Time.time;
			SendStartUp(false);
		}
	}
	
	IEnumerator DelayStart(){
		// After one frame, every object in the loaded scene has run Start, so the singletons read
		// in SendStartUp are set up.
		yield return null;
		SendStartUp(true);
	}
	
	// send data for start up
	// get data for analytics title offer and not known data for future use
	void SendStartUp(bool realStartUp){
		
		// Cleared before each request, so reward-rate stays off until a reply with an "R" section
		// sets it again, and stays off if the request fails.
		RewardRateActive = false;
		RewardRateTime = 0;
		
		// "1" is sent until a start-up reply has been handled, because only the success callback
		// sets "ddinst".
		string install = PlayerPrefs.GetInt("ddinst") >= 1 ? "0" : "1";
		string pName = ProjectSelector.instance.ProductName;
		string pId = ProjectSelector.BundleId();
		string aId = GetAndroidId();
		string verCode = ProjectSelector.instance.VersionCode.ToString();
		
		// function to analyze the start up data
		Action<string> onstartUp = data => {
			PlayerPrefs.SetInt("ddinst", 1);
			AnalyzeStartupData(data);
		};
		//form an url
   		string relativeUrl = "on_start.php";
   		string url = baseUrl + "data/" + relativeUrl;  //Final destination url
        WWWForm form = new WWWForm(); //new form
        
        form.AddField("GID", (int)(ProjectSelector.instance.CurrentGameType));
        // Spaces in the product name become underscores here, while SendLevelOver sends the name
        // unchanged.
        form.AddField("NAME", (pName.Replace(" ", "_")));
        form.AddField("PID", (pId));  
        form.AddField("AID", (aId));  
        form.AddField("INSTL", (install));
        form.AddField("VER", (verCode));  
        // 1 for the first report of a session, 0 for the hourly refreshes.
        form.AddField("SUP", (realStartUp ? 1 : 0));  

        WWW request = new WWW(url, form);  //Start web request
 		StartCoroutine(ServerCall(request, onstartUp, null));
	}
	
	/// <summary>
	/// Reply format: sections split by '^', each "KEY|payload". Any parse error aborts the
	/// remaining sections; OnDataFinish still fires.
	/// </summary>
	void AnalyzeStartupData(string data){
		try{
			if(OnDataStart != null){
				OnDataStart();
			}
			string[] dataArr = data.Split('^');
			for(int i = 0; i < dataArr.Length; i++){
				// Sections with an unknown key are skipped. A section without '|' throws only if
				// its key matches one of the checks below.
				string[] subArr = dataArr[i].Split('|');
				if(subArr[0] == "V"){
					// The version payload holds four '-'-separated integers: the server version
					// code, two times whose difference is checked, and a popup flag.
					string[] verdata = subArr[1].Split('-');
					
					int onServerCode = int.Parse(verdata[0]);
					int updateTimeSince = int.Parse(verdata[1]);
					int updateTimeNow = int.Parse(verdata[2]);
					int showPopUp = int.Parse(verdata[3]);
					
					// The flag is only ever set to true here, so once raised it stays on for the
					// session.
					if(ProjectSelector.instance.VersionCode < onServerCode && showPopUp > 0){
						int difference = updateTimeNow - updateTimeSince;
						if(difference > 1440 * 30){ // 30days
							NewVersionAvailable = true;
						}
					}
				}
				
				// The reply's entries replace the list, so each hourly refresh keeps one copy.
				if(subArr[0] == "CP"){
					JSONArray CPData = 	JSON.Parse(subArr[1]).AsArray;
					CrossPromotion.instance.CPdatas.Clear();
					
					for(int j = 0; j < CPData.Count; j++){
						CPdata entry = new CPdata();
						entry.package = CPData[j]["PID"] ;
						entry.installpriority = int.Parse(CPData[j]["INSTP"]);
						entry.cppriority = int.Parse(CPData[j]["CPP"]);
						CrossPromotion.instance.CPdatas.Add(entry);
					}
				}
				
				if(subArr[0] == "R"){
 					JSONArray settings = 	JSON.Parse(subArr[1]).AsArray;
					// Index 11 holds the reward-rate minutes, and any positive value also turns
					// the feature on.
					RewardRateActive = int.Parse(settings[11]) > 0;
					RewardRateTime = int.Parse(settings[11]);
					// Index 12 is a comma-separated phrase list. Quote characters are stripped
					// below, and a "null" entry yields an empty phrase in GetRatePhrase.
					RateUsPhrases = settings[12].ToString().Split(',');
					
					// Index 13 packs both ad intervals into two digits, e.g. 25 gives GameAdCount
					// 2 and MapAdCount 5.
					AdsManager.instance.GameAdCount = int.Parse(settings[13]) / 10;
					AdsManager.instance.MapAdCount = int.Parse(settings[13]) % 10;
					AdsManager.instance.AdsCompanyConfig = int.Parse(settings[14]);
					
					minutesToNextOffer = int.Parse(settings[15]);
					// A positive value at index 16 enables in-app purchases for IsIAPActive.
					activeIap = int.Parse(settings[16]) > 0;
					for(int k = 0; k < RateUsPhrases.Length; k++){
 						RateUsPhrases[k] = RateUsPhrases[k].Replace("\"", string.Empty);
 					}
				}
			}
			if(OnDataFinish != null){
				OnDataFinish();
			}
		}
		catch(Exception){
			Debug.LogError("ERROR : 5644");
			if(OnDataFinish != null){
				OnDataFinish();
			}
		}
	}
	
	
	// send to db level over information for a starting or ending level
	public void SendLevelOver(int levelIdInt, bool didWin){
		
		string win = didWin ? "1" : "0";
		string levelId = levelIdInt.ToString();
		string pName = ProjectSelector.instance.ProductName;
		string pId = ProjectSelector.BundleId();
		string aId = GetAndroidId();
		//form an url
   		string relativeUrl = "level_over.php";
   		string url = baseUrl + "bbls/" + relativeUrl;  //Final destination url
        WWWForm form = new WWWForm(); //new form
		
		form.AddField("GID", (int)(ProjectSelector.instance.CurrentGameType));
        form.AddField("NAME", (pName));
        form.AddField("PID", (pId));  
        form.AddField("AID", (aId));  
        form.AddField("LVL", (levelId));
        form.AddField("WIN", (win));  
 
        WWW request = new WWW(url, form);  //Start web request
        StartCoroutine(ServerCall(request));
	}
	
	public void ClickedCP(string id){
		
	
		string aId = GetAndroidId();
		
		//form an url
   		string relativeUrl = "on_click_ad.php";
   		string url = baseUrl + "bbls/" + relativeUrl;  //Final destination url
        WWWForm form = new WWWForm(); //new form
		
		form.AddField("GID", (int)(ProjectSelector.instance.CurrentGameType));
        form.AddField("PID", (id));  
        form.AddField("AID", (aId));  
 
        WWW request = new WWW(url, form);  //Start web request
        StartCoroutine(ServerCall(request));
	}
	
	public bool ShowRewardRate(){
		// A nonzero "urgm" hides the reward-rate prompt regardless of the server settings.
		bool clickedRate = PlayerPrefs.GetInt("urgm") != 0;
 		if(clickedRate){
			return false;
		}
 		return RewardRateActive;
	}
	
	public bool RateTimePassed(){
  		Debug.Log("GetPlayTime () " + GetPlayTime() + " RewardRateTime " + RewardRateTime);
		return GetPlayTime() >= RewardRateTime;
	}
	
	private static int GetPlayTime(){
		// Minutes since the stored install time, e.g. 7200 seconds gives 120.
		return (GetTimeStamp() - PlayerPrefs.GetInt("instme"))/60;
	}
	
	public static int GetTimeStamp(){
		DateTime now = DateTime.UtcNow;
		// Seconds since the Unix epoch, cast to int so the value fits PlayerPrefs.SetInt.
		return (int)(now - new DateTime(1970, 1, 1)).TotalSeconds;
	}
	
	public string GetRatePhrase(){
		string phrase = string.Empty;
		if(RateUsPhrases.Length > 0){
			// A random phrase on each call. The int overload of Random.Range excludes the upper
			// bound, so the index stays in range.
			phrase = RateUsPhrases[UnityEngine.Random.Range(0, RateUsPhrases.Length)];
			if(phrase.Equals("null"))
				phrase = string.Empty;
		}
		return phrase;
	}
	
	public bool CanShowSpecialOffer(){
		if(! IsIAPActive()){
			return false;
		}
 		Debug.Log(((GetTimeStamp() - PlayerPrefs.GetInt("offertime"))/60 ) + " " + minutesToNextOffer );
		// Minutes since the last offer timestamp. With no "offertime" stored it counts from 0, so
		// the offer is due.
		return ((GetTimeStamp() - PlayerPrefs.GetInt("offertime"))/60 ) >= minutesToNextOffer ;
	}
	
	public bool IsIAPActive(){
		// The account check turns IAP on regardless of the server flag.
		return activeIap || ProjectSelector.instance .GameAcount == ProjectSelector.Acc.brinerex;
	}
 	
	public IEnumerator ServerCall( WWW www, Action<string> callBack = null, Action callBackError = null){
 		// Yielding the WWW resumes this coroutine once the request completes.
 		yield return www;
        // A non-empty error goes to callBackError; otherwise the body text goes to callBack.
        if (!string.IsNullOrEmpty(www.error)){
 			Debug.LogError(www.error);
			if(callBackError != null){
				callBackError();
			}
		}else{
			if(callBack != null){
				callBack(www.text);
			}
		}	
	}
	

	public string GetAndroidId(){
		if(AndroidId != "1")
			return AndroidId;
		
		// Reads Settings.Secure "android_id" through JNI via the current Unity activity, which
		// requires running on Android.
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	   	AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
	   	AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
	    AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");  
		AndroidId = secure.CallStatic<string>("getString", contentResolver, "android_id");  
		return AndroidId;
	}
}
