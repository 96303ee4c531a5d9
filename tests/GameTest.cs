using System;
using System.IO;
using System.Net.Http;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the start command does, with its own empty data folder, and plays
/// it through the host's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	/// <summary>The server's stand-in, on this machine, for every test.</summary>
	protected const int ServerPort = 5187;
	protected static readonly string ServerUrl = "http://127.0.0.1:" + ServerPort + "/api/";

	static GameTest()
	{
		GameServer.Start(ServerPort);
	}

	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Environment.SetEnvironmentVariable("GAME_SEED", "7");
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", ServerUrl);
		GameServer.Reset();
	}

	/// <summary>A request to the server, as another player or the game's operator would send it.</summary>
	protected static string Post(string request, string form)
	{
		using (HttpClient client = new HttpClient())
			return client.PostAsync(ServerUrl + request, new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded"))
				.Result.Content.ReadAsStringAsync().Result;
	}

	protected static PlayerData me { get { return GameState.instance.me; } }

	protected static string Do(string command)
	{
		return Host.Do(command);
	}

	/// <summary>Starts the game; a returning player has finished the tutorial and chosen English.</summary>
	protected static string Start(bool returning)
	{
		if (returning)
		{
			Host.Start();
			me.setLocale(LocaleConfigId.English);
			me.setTutorial(1);
			me.save();
		}
		Host.Start();
		return Host.Screen();
	}

	/// <summary>From the main screen into a game and back through the pause menu.</summary>
	protected static string BackFromAGame()
	{
		Do("tap playButton");
		Do("tap playButton");
		Do("wait 3");
		Do("tap pauseButton");
		Do("tap backToMainButton");
		return Do("wait 3");
	}

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(dataDir))
			Directory.Delete(dataDir, true);
	}
}
