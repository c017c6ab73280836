using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// A test class whose tests play against the game server's stand-in, started on this machine for each test.
public abstract class ServerTest : IDisposable
{
	/// <summary>
	/// Binding to port 0 lets the system choose a free port. The port is read and then released, so
	/// the server can bind it next.
	/// </summary>
	public static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	protected ServerTest()
	{
		int port = FreePort();
		Environment.SetEnvironmentVariable("GAME_SERVER_STATE", Directory.CreateTempSubdirectory("game-server").FullName);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
		GameServer.Start(port);
	}

	public void Dispose()
	{
		GameServer.Stop();
	}
}

// The start into the game scene.
public class GameStartTests : ServerTest
{
	/// <summary>
	/// Used as a prefix by other test classes. It enters age 12, chooses male and confirms, and the
	/// waits give the scene time to load.
	/// </summary>
	public static readonly string[] SignUp = { "wait 1", "type LoadingScene/ageDialog/input 12", "tap LoadingScene/ageDialog/maleToggle", "tap LoadingScene/ageDialog/okBtn", "wait 2" };

	[Fact]
	public void ANewPlayerSignsUpAndTheDogsLiveInTheRoom()
	{
		Assert.Contains("loadingLabel \"Loading\"", HostTests.Play("wait 2", "show LoadingScene/loadingScreen"));
		string hud = HostTests.Run(SignUp) + HostTests.Run("show GameScene/coinsLabel", "show GameScene/feathersLabel", "show GameScene/foodLabel", "show GameScene/levelLabel", "show GameScene/expLabel");
		Assert.Contains("coinsLabel \"500\"", hud);
		Assert.Contains("feathersLabel \"20\"", hud);
		Assert.Contains("foodLabel \"50\"", hud);
		Assert.Contains("levelLabel \"1\"", hud);
		Assert.Contains("expLabel \"0/100\"", hud);
		Assert.Equal(2, DataManager.GetInstanse().birdObjects.Count);

		// Each dog's body layer counts its action down and, when it ends, picks the next one.
		DogAI dog = DataManager.GetInstanse().birdObjects[0].GetComponent<DogAI>();
		int picks = 0;
		// Each one-second step must show either a new pick or the same action counting down. A new
		// pick means another object, or its curTime rose: 0.4 to 3.0. Counting down is 2.5 to 1.5.
		for (int second = 0; second < 8; second++)
		{
			AnimAction action = dog.curAnimAction[0];
			float left = action.curTime;
			HostTests.Run("wait 1");
			Assert.NotNull(dog.curAnimAction[0]);
			if (dog.curAnimAction[0] != action || dog.curAnimAction[0].curTime > left)
			{
				picks++;
			}
			else
			{
				Assert.True(dog.curAnimAction[0].curTime < left);
			}
		}
		Assert.True(picks > 0);
	}

	[Fact]
	public void AnAgeOfZeroIsRefusedAndAReturningPlayerIsNotAskedAgain()
	{
		string refused = HostTests.Play("wait 2", "type LoadingScene/ageDialog/input 0", "tap LoadingScene/ageDialog/maleToggle", "tap LoadingScene/ageDialog/okBtn", "wait 1", "show LoadingScene/ageDialog/requiredAgeField");
		Assert.Contains("requiredAgeField \"* Can not be 0\"", refused);
		Assert.Null(GameObject.Find("GameScene"));

		HostTests.Run("type LoadingScene/ageDialog/input 30", "tap LoadingScene/ageDialog/okBtn", "wait 3");
		Assert.NotNull(GameObject.Find("GameScene"));
		// The next start signs the stored player in without the age dialog.
		HostTests.Start();
		// Start without Play keeps the same data folder, so the stored player is used.
		string returning = HostTests.Run("wait 3", "show GameScene/levelLabel");
		Assert.DoesNotContain("action_name=open", returning);
		Assert.Contains("levelLabel \"1\"", returning);
	}
}
