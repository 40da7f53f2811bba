using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AudioTests : GameTest {
	[Fact]
	public void OneAudioPlaysASoundByNameOnceIn50msAndNoneWhenMuted(){
		Audio audio = Audio.instance;
		SceneManager.LoadScene("Map");
		Host.Frame(0.1f);
		Audio copy = new GameObject("Audio").AddComponent<Audio>();
		Host.Frame(0.1f);
		Assert.Same(audio, Audio.instance);
		Assert.True(copy == null);
		audio.playSound("shoot");
		audio.playSound("shoot");
		Host.Frame(0.1f);
		audio.playSound("shoot");
		audio.MuteButton();
		audio.playSound("pop");
		Assert.Equal(2, Count("PlayOneShot shoot"));
		Assert.Equal(0, Count("PlayOneShot pop"));
	}

	[Fact]
	public void MuteIsStoredAppliedAtStartAndTintsOnlyLiveButtons(){
		Host.Reset();
		PlayerPrefs.SetInt("mute", 1);
		Program.Start(Server.Url);
		Assert.Equal("Pause Audio", Host.Log[^1]);
		GameObject buttonObject = new GameObject("Mute");
		buttonObject.AddComponent<Image>();
		Button button = buttonObject.AddComponent<Button>();
		Audio.instance.RegisterToMute(button);
		Assert.Equal(new Color(1, 1, 1, 0.7f), button.image.color);
		Audio.instance.MuteButton();
		Assert.Equal((0, "Play Audio"), (PlayerPrefs.GetInt("mute"), Host.Log[^1]));
		Assert.Equal(Color.white, button.image.color);
		Object.Destroy(buttonObject);
		Audio.instance.MuteButton();
		Assert.Equal((1, "Pause Audio"), (PlayerPrefs.GetInt("mute"), Host.Log[^1]));
	}

	[Fact]
	public void BackKeyOpensExitOnTheMapAndPauseInTheGame(){
		SceneManager.LoadScene("Map");
		Host.Frame(0.1f);
		PanelController panels = PanelController.instance;
		RateUsScript.instance.Show();
		Host.Press(KeyCode.Escape);
		Host.Frame(0.1f);
		Assert.Same(panels.ExitGame, panels.CurrentlyIn);
		panels.ExitGame.Close();
		Assert.Same(RateUsScript.instance, panels.CurrentlyIn);

		SceneManager.LoadScene("GameBbl");
		Host.Frame(0.1f);
		panels = PanelController.instance;
		Host.Press(KeyCode.Q);
		Host.Frame(0.1f);
		Assert.Same(panels.PauseGame, panels.CurrentlyIn);
		panels.PauseGame.Close();
		BubbleShooter.GameEvents.instance.IsGameOver = true;
		Host.Press(KeyCode.Q);
		Host.Frame(0.1f);
		Assert.Null(panels.CurrentlyIn);

		ProjectSelector.instance.CurrentGameType = ProjectSelector.GameType.Other;
		new GameObject("Events").AddComponent<OverRideEvents>().GameSceneName = "GameBbl";
		Host.Frame(0.1f);
		Host.Press(KeyCode.Escape);
		Host.Frame(0.1f);
		Assert.Same(panels.PauseGame, panels.CurrentlyIn);
	}
}
