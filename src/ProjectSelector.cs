using UnityEngine;

/// <summary>
/// Names the game this build of the template is, and the account it is published under.
/// </summary>
public class ProjectSelector : MonoBehaviour {
	public enum GameType { BubbleShooter, Other }
	public enum Acc { other, brinerex }
	
	public static ProjectSelector instance;
	
	public GameType CurrentGameType;
	public string ProductName;
	public int VersionCode;
	public Acc GameAcount;
	
	void Awake(){
		instance = this;
	}
	
	public static string BundleId(){
		return Application.identifier;
	}
}
