using UnityEngine;

public class CrossPromotionAd : Panel {
	public static CrossPromotionAd instance;
	
	private CPdata data;
	
	void Awake(){
		instance = this;
	}
	
	public void Show(CPdata promoted){
		data = promoted;
		Show();
	}
	
	/// <summary>
	/// Reports the click, then opens the promoted game's store page.
	/// </summary>
	public void InstallOnClick(){
		AnalyticsHandler.instance.ClickedCP(data.package);
		Application.OpenURL("market://details?id=" + data.package);
		Close();
	}
}
