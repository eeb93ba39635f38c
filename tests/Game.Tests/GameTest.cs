using System;
using System.IO;
using System.Linq;
using UnityEngine;

// each test: a fresh data folder, a reset player, and the game's printing kept in `log`
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath;
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
		// no server on this machine's discard port: the game's web calls fail at once
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9");
		Console.SetOut(log);
		Player.Reset();
	}

	public virtual void Dispose()
	{
		Player.Reset();
		Console.SetOut(console);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}

	// typed commands, as the player would give them; what they print
	protected string Run(params string[] commands)
	{
		StringWriter output = new StringWriter();
		foreach (string command in commands) Host.Do(command, output);
		return output.ToString();
	}

	// the start command up to the main menu
	protected void StartGame()
	{
		Host.Start();
		Run("wait 5");
	}

	protected static StageInfo Info { get { return GameObject.Find("LoadStageInfo").GetComponent<StageInfo>(); } }

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	// a save file with the first `wins` stages of Group I won, made through StageInfo
	protected void SaveWithWins(int wins)
	{
		StageInfo stageInfo = new GameObject("LoadStageInfo").AddComponent<StageInfo>();
		stageInfo.setCurrentGroup(0);
		for (int i = 0; i < wins; i++) {
			stageInfo.setCurrentStage(i);
			stageInfo.SaveCurrentPuzzleData(0, 255, 30f);
		}
		Player.Reset();
	}
}
