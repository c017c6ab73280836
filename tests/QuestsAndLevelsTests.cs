using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Quests, experience and levels, the rate dialog, breeding, goals and the daily reward, with the game server's stand-in running on this machine.
public class QuestsAndLevelsTests : IDisposable
{
	readonly int port = GameStartTests.FreePort();
	readonly string stateFolder = Directory.CreateTempSubdirectory("game-server").FullName;

	public QuestsAndLevelsTests()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER_STATE", stateFolder);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
		GameServer.Start(port);
	}

	public void Dispose()
	{
		GameServer.Stop();
	}

	// Changes the stored player while the server is down, as time passing would.
	void ChangeStoredPlayer(Action<JsonObject> change)
	{
		GameServer.Stop();
		string file = Path.Combine(stateFolder, "state.json");
		JsonObject state = (JsonObject)JsonNode.Parse(File.ReadAllText(file));
		change((JsonObject)state["profile"]["user_info"]);
		File.WriteAllText(file, state.ToJsonString());
		GameServer.Start(port);
	}

	[Fact]
	public void TheDailyRewardIsCollectedOnceAndTheNextDayIsOfferedADayLater()
	{
		string dialog = HostTests.Play(GameStartTests.SignUp) + HostTests.Run("show GameScene/dailyRewardDialog");
		Assert.Contains("dayLabel \"Day 1\"", dialog);
		Assert.Contains("dayLabel \"Day 7\"", dialog);
		Assert.Contains("coinsLabel \"550\"", HostTests.Run("tap GameScene/dailyRewardDialog/collectBtn", "wait 1", "show GameScene/coinsLabel"));

		// Today's reward is collected: the next start offers none.
		Host.Start();
		Assert.Contains("not found: GameScene/dailyRewardDialog", HostTests.Run("wait 3", "show GameScene/dailyRewardDialog"));

		ChangeStoredPlayer(user => user["daily_claimed_at"] = (long)user["daily_claimed_at"] - 86400);
		Host.Start();
		Assert.Contains("dayLabel \"Day 2\"", HostTests.Run("wait 3", "show GameScene/dailyRewardDialog"));
		Assert.Contains("foodLabel \"70\"", HostTests.Run("tap GameScene/dailyRewardDialog/closeBtn", "wait 1", "show GameScene/foodLabel"));
	}
}
