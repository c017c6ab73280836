using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program the way the host does and drives it with the host's commands.
public class HostTests
{
	// The texts as a new run of the program has them: English until the server's texts come.
	static readonly FieldInfo[] texts = Array.FindAll(typeof(StringsConstants).GetFields(BindingFlags.Static | BindingFlags.Public), f => !f.IsInitOnly && !f.IsLiteral);
	static readonly object[] english = Array.ConvertAll(texts, f => f.GetValue(null));

	// Runs the commands on a freshly started game with its own data folder and returns what it printed.
	public static string Play(params string[] commands)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Directory.CreateTempSubdirectory("game-data").FullName);
		Start();
		return Run(commands);
	}

	// Starts the game again as a new run of the program does: the game's singletons start empty.
	internal static void Start()
	{
		foreach (Type type in typeof(GameScene).Assembly.GetTypes())
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (field.FieldType == type && !field.IsInitOnly && !field.IsLiteral)
				{
					field.SetValue(null, null);
				}
			}
		}
		for (int i = 0; i < texts.Length; i++)
		{
			texts[i].SetValue(null, english[i]);
		}
		Host.Start();
	}

	// Runs more commands on the game as it stands.
	public static string Run(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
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
	public void TheFirstSceneStartsAndWithoutTheServerOffersQuitAndRestart()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + GameStartTests.FreePort() + "/");
		string alert = Play("wait 1", "show LoadingScene/alertDialogScript");
		Assert.Contains("description \"Something went wrong. Please restart the game.\"", alert);
		Assert.Contains("okLabel \"Quit\"", alert);
		Assert.Contains("cancelLabel \"Restart\"", alert);

		Assert.Contains("action_name=open, extension=Something_went_wrong", Run("tap LoadingScene/alertDialogScript/cancelButton", "wait 1"));
		Assert.False(Host.Execute("tap LoadingScene/alertDialogScript/okButton"));
	}
}
