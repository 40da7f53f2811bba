using UnityEngine;

/// <summary>
/// Scene names of games other than the bubble shooter, set in their scene.
/// </summary>
public class OverRideEvents : MonoBehaviour {
	public static OverRideEvents instance;
	
	public string GameSceneName, MapSceneName;
	
	void Awake(){
		instance = this;
	}
	
	public string GetGameSceneName(){
		return GameSceneName;
	}
	
	public string GetMapSceneName(){
		return MapSceneName;
	}
}
