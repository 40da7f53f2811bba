using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean engine, with the kept objects created as the example does.
public class GameTest {
	protected static readonly StatsServer Server = new StatsServer("");

	public GameTest(){
		Host.Reset();
		Server.OnStartReply = "";
		BubbleShooter.GameHandler.BotTest = false;
		Program.Start(Server.Url);
	}

	protected static int Count(string text){
		return Host.Log.FindAll(line => line.Contains(text)).Count;
	}
}
