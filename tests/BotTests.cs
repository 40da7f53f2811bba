using System.Collections.Generic;
using System.Linq;
using BubbleShooter;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BotTests : GameTest {
	[Fact]
	public void BotPlaysTwentyGamesThenReturnsToTheEditor(){
		SceneManager.LoadScene("LevelBuilderBbl");
		Host.Frame(0.02f);
		GameHandler.StartBotTest();
		Host.Frame(0.02f);
		Assert.Equal("Trys 1/20", BotHandler.instance.BotGames.text);
		for(int frame = 0; frame < 10000 && SceneManager.GetActiveScene().name != "LevelBuilderBbl"; frame++){
			Host.Frame(0.02f);
		}
		Assert.Equal("LevelBuilderBbl", SceneManager.GetActiveScene().name);
		Assert.Equal((20, 20, 20), (BotHandler.BotMoves.Count, BotHandler.BotScores.Count, Count("level_over.php")));
	}

	[Fact]
	public void BackToEditorWaitsForTwentyResultsDuringTheBotTest(){
		GameHandler.StartBotTest();
		Host.Frame(0.02f);
		BotHandler.instance.BackToEditorOnClick();
		Host.Frame(0.02f);
		Assert.Equal("GameBbl", SceneManager.GetActiveScene().name);
		BotHandler.BotMoves.AddRange(new int[20]);
		BotHandler.instance.BackToEditorOnClick();
		Host.Frame(0.02f);
		Assert.Equal("LevelBuilderBbl", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void RayBouncesOffAWallAndStopsTouchingABall(){
		SceneManager.LoadScene("GameBbl");
		Host.Frame(0.02f);
		ShootBallData data = new ShootBallData();
		data.HitPoints.Add(new Vector3(0, -5, 0));
		InputHandler.instance.RayStart(new Vector3(1, -4, 0), data);
		Assert.Equal(3, data.HitPoints.Count);
		Assert.Equal((3.75f, -1.25f), (data.HitPoints[1].x, data.HitPoints[1].y));
		float nearest = GameGrid.instance.Cells.Where(cell => cell.BallSearchNode.isActive).Min(cell => Vector3.Distance(cell.Position, data.HitPoints[2]));
		Assert.Equal(1, nearest, 3);
	}

	[Fact]
	public void GroupOfThreePopsAndDropsWhatItHeld(){
		LoadLevel(10, "11", "2", "3");
		List<GridBallCell> cells = GameGrid.instance.Cells;
		// Row 1 column 1 touches the 2 above; row 2 column 1 joins them and holds the 3.
		Assert.Equal(2, Place(2, cells[9], out bool popped));
		Assert.False(popped);
		Assert.Equal(3, Place(2, cells[17], out popped));
		Assert.True(popped);
		Assert.Equal(new[] { 0, 1 }, cells.Where(cell => cell.BallSearchNode.isActive).Select(cell => cells.IndexOf(cell)));
		Assert.Equal(50, GameEvents.instance.Score);
	}

	[Fact]
	public void BotTrialShotsLeaveTheGridAsItWas(){
		LoadLevel(10, "11223344", "22334411");
		Dictionary<Vector3, int> shots = new Dictionary<Vector3, int>();
		BotHandler.instance.CalculateShots(shots);
		Assert.Equal(101, shots.Count);
		Assert.Equal(16, GameGrid.instance.Cells.Count(cell => cell.BallSearchNode.isActive));
		Assert.Null(PlayerHandler.instance.ShootingBall.GridCell);
	}

	[Fact]
	public void ShotWinsOnAnEmptyGridAndLosesInTheLastRowReportingTheLevel(){
		LoadLevel(10, "11");
		InputHandler.instance.ShootBall(new Vector3(-1.75f, 5, 0));
		Assert.True(GameEvents.instance.IsGameOver);
		Assert.EndsWith("WIN=1", Host.Log[^1]);
		LoadLevel(2, "12121212");
		InputHandler.instance.ShootBall(new Vector3(0, 5, 0));
		Assert.Matches("level_over.php GID=0&NAME=Bubble\\+Shooter&PID=com.example.bubbles&AID=\\w+&LVL=1&WIN=0$", Host.Log[^1]);
		Assert.Equal(2, PlayerPrefs.GetInt("goc"));
	}

	private static int Place(int type, GridBallCell cell, out bool popped){
		Ball ball = GameGrid.instance.CreateBall(type);
		GameHandler.instance.PositionBallAfterShot(ball, cell);
		List<Ball> matched = new List<Ball>();
		popped = false;
		GameHandler.instance.SearchMatchingBalls(ball, matched, null, true, ref popped);
		return matched.Count;
	}

	private static void LoadLevel(int rowCount, params string[] rows){
		Host.Scenes["GameBbl"] = () => {
			Program.Game();
			GameGrid grid = GameObject.Find("Game").GetComponent<GameGrid>();
			grid.RowCount = rowCount;
			grid.Rows = rows;
		};
		SceneManager.LoadScene("GameBbl");
		Host.Frame(0.02f);
	}
}
