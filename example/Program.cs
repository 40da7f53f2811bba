/*
 * Drives a headless run of the bubble shooter. Main starts a local stats server whose start-up
 * reply is read from on_start.txt, and Start registers a builder per scene name and creates the
 * objects that persist. Main then loads the level builder, launches the bot test, and runs
 * 0.02-second frames until the level builder is active again before printing the bot's moves and
 * scores. Scene builders only add components; Host.Frame calls their Awake and then their Start
 * later, in the order they were added.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using BubbleShooter;
using System;
using System.IO;

// The host's part: the scenes, the kept objects, and the level builder's bot test.
public class Program {
	public static void Main(){
		StatsServer server = new StatsServer(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "on_start.txt")));
		Start(server.Url);
		SceneManager.LoadScene("LevelBuilderBbl");
		Host.Frame(0.02f);
		GameHandler.StartBotTest();
		do {
			Host.Frame(0.02f);
		} while(SceneManager.GetActiveScene().name != "LevelBuilderBbl");
		Console.WriteLine("BotMoves " + string.Join(" ", BotHandler.BotMoves));
		Console.WriteLine("BotScores " + string.Join(" ", BotHandler.BotScores));
	}
	
	// Kept objects are created once, in the order their code needs.
	public static void Start(string statsUrl){
		Host.Scenes["Map"] = Map;
		Host.Scenes["GameBbl"] = Game;
		Host.Scenes["LevelBuilderBbl"] = () => {};
		
		GameObject managers = new GameObject("Managers");
		managers.AddComponent<ProjectSelector>().ProductName = "Bubble Shooter";
		managers.AddComponent<CrossPromotion>();
		managers.AddComponent<AnalyticsHandler>().baseUrl = statsUrl;
		managers.AddComponent<AdsManager>();
		// The panel is parented under Managers so that its root is the kept object, because a
		// scene load in Host.Frame destroys every object whose root is not kept.
		Panel<CrossPromotionAd>("CrossPromotionAd").transform.SetParent(managers.transform, false);
		
		GameObject sounds = new GameObject("Audio");
		sounds.AddComponent<Audio>().GameMusic = sounds.AddComponent<AudioSource>();
		foreach(string sound in new string[] { "shoot", "pop" }){
			new GameObject(sound).AddComponent<AudioSource>().transform.SetParent(sounds.transform, false);
		}
		// Their Awake keeps them before the first scene loads.
		Host.Frame(0);
	}
	
	public static void Map(){
		PanelController panels = new GameObject("Panels").AddComponent<PanelController>();
		panels.IsMap = true;
		panels.ExitGame = Panel<Panel>("ExitGame");
		Panel<RateUsScript>("RateUs");
	}
	
	public static void Game(){
		new GameObject("Panels").AddComponent<PanelController>().PauseGame = Panel<Panel>("PauseGame");
		// The grid's top row sits at this height. With the walls at plus and minus 4.25, the grid
		// gets (int)(8.5 - 0.5) = 8 columns.
		GameObject game = At("Game", 0, 5).gameObject;
		game.AddComponent<GameEvents>();
		game.AddComponent<GridMovement>();
		GameGrid grid = game.AddComponent<GameGrid>();
		grid.LeftCollider = At("LeftWall", -4.25f, 0);
		grid.RightCollider = At("RightWall", 4.25f, 0);
		// GameGrid is added before PlayerHandler so that its Start lays the cells first.
		// PlayerHandler.Start then picks ball types from the balls already on the grid.
		game.AddComponent<PlayerHandler>().ShootingBallPos = At("ShootingBallPos", 0, -5);
		game.AddComponent<InputHandler>();
		game.AddComponent<GameHandler>();
		BotHandler bot = new GameObject("Bot").AddComponent<BotHandler>();
		bot.BotGames = new GameObject("Trys").AddComponent<Text>();
		bot.BackToEditorButton = new GameObject("BackToEditor");
	}
	
	static Transform At(string name, float x, float y){
		Transform place = new GameObject(name).transform;
		place.position = new Vector3(x, y, 0);
		return place;
	}
	
	static T Panel<T>(string name) where T : Panel, new(){
		GameObject panel = new GameObject(name);
		panel.SetActive(false);
		return panel.AddComponent<T>();
	}
}
