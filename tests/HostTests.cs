using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program the way the host does and drives it with the host's commands.
public class HostTests
{
	// Runs the commands on a freshly started game with its own data folder and returns what it printed.
	public static string Play(params string[] commands)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Directory.CreateTempSubdirectory("game-data").FullName);
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Host.Start();
			foreach (string command in commands)
			{
				if (!Host.Execute(command))
				{
					break;
				}
			}
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	[Fact]
	public void TheFirstSceneStartsAndRuns()
	{
		string output = Play("wait 1", "show LoadingScene", "quit");
		Assert.Contains("LoadingScene started", output);
		Assert.Contains("LoadingScene", output);
	}
}
