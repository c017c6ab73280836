using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The dogs, their cards and coins, the rooms and the oven, with the game server's stand-in running on this machine.
public class DogsAndRoomsTests : IDisposable
{
	public DogsAndRoomsTests()
	{
		int port = GameStartTests.FreePort();
		Environment.SetEnvironmentVariable("GAME_SERVER_STATE", Directory.CreateTempSubdirectory("game-server").FullName);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
		GameServer.Start(port);
	}

	public void Dispose()
	{
		GameServer.Stop();
	}

	static DogAI Dog(int index)
	{
		return DataManager.GetInstanse().birdObjects[index].GetComponent<DogAI>();
	}

	[Fact]
	public void Explore()
	{
		HostTests.Play(GameStartTests.SignUp);
		HashSet<string> seen = new HashSet<string>();
		Vector3 start = Dog(0).transform.position;
		for (int i = 0; i < 30; i++)
		{
			HostTests.Run("wait 0.5");
			for (int d = 0; d < 2; d++)
			{
				for (GlobalAction a = Dog(d).GetCurGlobalAction(0); a != null; a = a.subAction)
				{
					seen.Add(d + ":" + a.actionName);
				}
			}
			string chain = "";
			for (GlobalAction a = Dog(1).GetCurGlobalAction(0); a != null; a = a.subAction) chain += a.actionName + "(" + a.curTime + "," + (a.timerComplete != null) + "," + a.actionEnded + ")>";
			Console.WriteLine(Dog(0).GetCurGlobalAction(0)?.actionName + " " + Dog(0).transform.position + " h" + Dog(0).dogData.hunger + " | " + chain + " " + Dog(1).transform.position + " happy" + Dog(1).dogData.happy);
		}
		Console.WriteLine(string.Join(",", seen));
	}
}
