/*
 * Keeps one persistent audio object that plays named sound effects and the background music and
 * manages a saved mute setting. Child AudioSources other than GameMusic are indexed by GameObject
 * name for playSound, which skips requests while muted or repeated too quickly. Mute buttons
 * register to be dimmed while muted. The Escape or Q key opens the pause panel in a game scene or
 * the exit prompt on the map.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Audio : MonoBehaviour
{
	public static Audio instance;

	public AudioSource GameMusic;

	public Dictionary<string, AudioSource> sounds = new Dictionary<string, AudioSource>();
	public bool Mute;

	public Sprite[] MuteSprites;

	private List<Button> MuteButtons = new List<Button>();
	public Dictionary<string, float> soundsPlayTime = new Dictionary<string, float>();
	
	void Awake()
	{
		// A second copy, e.g. from a reloaded scene, destroys itself, which keeps the first
		// instance and its sound table.
		if (instance != null) {
			Destroy (gameObject);
			return;
		}

		DontDestroyOnLoad (gameObject);
		instance = this;

		foreach (AudioSource auds in GetComponentsInChildren<AudioSource>()) {
			if (auds != GameMusic) {
				// Dictionary.Add throws if two child sources share a name.
				sounds.Add (auds.name, auds);
			}
		}
	}

	void Start ()
	{
		// A stored 1 means muted; the default 0 plays the music.
		Mute = PlayerPrefs.GetInt ("mute") == 1;
		if (GameMusic != null) {
			if (!Mute) {
				GameMusic.Play ();
			} else {
				GameMusic.Pause ();
			}
		}
	}

	public void MuteButton ()
	{
		if (Mute) {
			PlayerPrefs.SetInt ("mute", 0);
			Mute = false;
			if (GameMusic != null) {
				GameMusic.Play ();
			}
		} else {

			PlayerPrefs.SetInt ("mute", 1);
			Mute = true;
			if (GameMusic != null) {
				GameMusic.Pause ();
			}
		}
		MuteGraphicsSet ();
	}

	public void RegisterToMute (Button btn)
	{
		MuteButtons.Add (btn);
		MuteGraphicsSet ();
	}

	void MuteGraphicsSet ()
	{
		// Walking backwards lets entries for destroyed buttons be removed without skipping the
		// next index.
		for (int i = MuteButtons.Count - 1; i >= 0; i--) {
			if (MuteButtons [i] == null) {
				MuteButtons.Remove (MuteButtons [i]);
			}
		}
		foreach (Button btn in MuteButtons) {
			// Buttons are drawn at 70% opacity while muted.
			btn.image.color = Mute ? new Color (1, 1, 1, 0.7f) : Color.white;
		}
	}

	public void playSound (string soundName)
	{
		if (sounds.ContainsKey (soundName) && !Mute) {
			if (!soundsPlayTime.ContainsKey (soundName)) {		//use a time to not play the same sound
				soundsPlayTime.Add (soundName, 0);
			}
			// A repeat within 0.05 seconds of the last play of the same sound is dropped, e.g.
			// calls at 1.00 and 1.03 play only once.
			if (Time.time - soundsPlayTime [soundName] < 0.05f) {
				return;
			}
			soundsPlayTime [soundName] = Time.time;
			sounds [soundName].PlayOneShot (sounds [soundName].clip);
		}
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Q)) {
			if (ProjectSelector.instance.CurrentGameType == ProjectSelector.GameType.BubbleShooter) {
				if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name == "GameBbl") {
					// Pause opens only when no panel is open, the balls are ready and the game is
					// not over.
					if (PanelController.instance.PauseGame != null && PanelController.instance.CurrentlyIn == null && BubbleShooter.GridMovement.instance.BallsReady && !BubbleShooter.GameEvents.instance.IsGameOver) {
						PanelController.instance.PauseGame.Show ();
					}
				} else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name == "Map") {
					if (PanelController.instance.CurrentlyIn != PanelController.instance.ExitGame) {
 						// Stores the currently open panel in ShowAfterClose before showing the
 						// exit prompt. Nothing happens if the prompt is already open.
 						PanelController.instance.ExitGame.ShowAfterClose = PanelController.instance.CurrentlyIn;
						PanelController.instance.ExitGame.Show ();						
					}
				}
			} else {
				// Other game types take their scene names from OverRideEvents, and pause there
				// only requires that no panel is open.
				if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name == OverRideEvents.instance.GetGameSceneName ()) {
					if (PanelController.instance.PauseGame != null && PanelController.instance.CurrentlyIn == null) {
						PanelController.instance.PauseGame.Show ();
					}
				} else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name == OverRideEvents.instance.GetMapSceneName ()) {
					if (PanelController.instance.CurrentlyIn != PanelController.instance.ExitGame) {
						PanelController.instance.ExitGame.ShowAfterClose = PanelController.instance.CurrentlyIn;
						PanelController.instance.ExitGame.Show ();						
					}
				}
			}
		}
	}
}
