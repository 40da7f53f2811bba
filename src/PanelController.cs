using UnityEngine;

/// <summary>
/// One per scene: its panels and the one open now. In the map scene each visit counts towards the
/// map ad.
/// </summary>
public class PanelController : MonoBehaviour {
	public static PanelController instance;
	
	public Panel PauseGame, ExitGame, CurrentlyIn;
	public bool IsMap;
	
	void Awake(){
		instance = this;
	}
	
	void Start(){
		if(IsMap){
			PlayerPrefs.SetInt("msc", PlayerPrefs.GetInt("msc") + 1);
			AdsManager.CheckShowAdMap();
		}
	}
}
