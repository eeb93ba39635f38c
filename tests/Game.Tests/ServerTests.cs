/*
 * Runs the game against a PuzzleServer on its own thread, serving files from a per-test temporary
 * folder. It covers the puzzle of the day, downloads by share code, deleting downloads and
 * submitting from the editor. The constructor picks a free port and points GAME_SERVER_URL at it;
 * Disconnect and Reconnect switch that variable so a server loss can fall between steps of one
 * network operation. Put writes a copy of Group I's first puzzle with a new id, author and share
 * code into the server folder, and saves are read back through Saved and SavedToday. Dispose stops
 * the server, runs the base cleanup, then deletes the folder.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// the puzzle of the day and downloads by share code, against the server stand-in on a free loopback port
public class ServerTests : GameTest
{
	/// <summary>
	/// A GUID-named folder per test instance keeps each test's server files apart.
	/// </summary>
	readonly string serverFolder = Path.Combine(Path.GetTempPath(), "puzzle-server-" + Guid.NewGuid().ToString("N"));
	readonly PuzzleServer server;
	readonly string url;

	public ServerTests()
	{
		// Port 0 makes the OS pick a free port, which is read from the endpoint and released
		// before the server binds it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = new PuzzleServer(port, serverFolder);
		// A background thread does not keep the process alive if Serve is still blocking when the
		// tests end.
		new Thread(server.Serve) { IsBackground = true }.Start();
		url = "http://127.0.0.1:" + port;
		// These tests steer the game's server address through this variable, so each instance
		// points it at its own port.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
	}

	public override void Dispose()
	{
		server.Stop();
		base.Dispose();
		// An IOException while deleting is swallowed so teardown still completes.
		try { Directory.Delete(serverFolder, true); } catch (IOException) { }
	}

	// a built-in puzzle's text under another id, author and share code; put on the server at `path`
	string Put(string path, string id, string author, string code = "")
	{
		string text = File.ReadAllText(Path.Combine(Application.dataPath, "Resources", "Puzzles", "Group I", "puzzle-1.txt"));
		string file = Path.Combine(serverFolder, path);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		// Replaces the id line after #id#, the default author text, and the empty line after
		// #folderID#, which receives the share code; with code left empty that line stays blank.
		File.WriteAllText(file, text.Replace("#id#\npuzzle-1", "#id#\n" + id).Replace("Puzzle Team", author).Replace("#folderID#\n", "#folderID#\n" + code));
		return file;
	}

	string Share(string code, string name, string author)
	{
		// A shared file sits at User Submit/download/CODE/NAME.txt, e.g. ABC123 and My Puzzle give
		// User Submit/download/ABC123/My Puzzle.txt.
		return Put(Path.Combine("User Submit", "download", code, name + ".txt"), name, author, code);
	}

	/// <summary>
	/// Today's path relative to a POTD folder: a year/month folder, then potd- with the full date
	/// and .txt.
	/// </summary>
	static string Today { get { return DateTime.Now.ToString("yyyy/MM") + "/potd-" + DateTime.Now.ToString("yyyyMMdd") + ".txt"; } }

	static string[] Answers(string file) { return File.ReadAllLines(file).SkipWhile(l => l != "#answers#").Skip(1).Take(8).ToArray(); }

	void Enter(params string[] words)
	{
		// Each word is typed in one Run and followed by 1.2 seconds, the pause after which a
		// solved word has left the box.
		foreach (string word in words) Run(word.Select(c => "tap Letter " + c).Concat(new[] { "wait 1.2" }).ToArray());
	}

	T Saved<T>(string file)
	{
		using (FileStream stream = File.OpenRead(Path.Combine(dataPath, file)))
			return (T)new BinaryFormatter().Deserialize(stream);
	}

	DailyPuzzle_DayData SavedToday()
	{
		DailyPuzzle_YearData year = Saved<DailyPuzzleData>("dailyPuzzleData.dat").yearData.First(y => y.year == DateTime.Now.Year);
		// Month and day are 1-based, so their entries sit at one less.
		return year.monthData[DateTime.Now.Month - 1].dayData[DateTime.Now.Day - 1];
	}

	// the server is lost: the game's next web calls fail, until Reconnect
	static void Disconnect() { Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9"); }
	void Reconnect() { Environment.SetEnvironmentVariable("GAME_SERVER_URL", url); }

	void StartVisited()
	{
		StartGame();
		Info.SetGameVisited(true);
		Info.SetDailyPuzzleVisited(true);
	}

	[Fact]
	public void ThePuzzleOfTheDayDownloadsPlaysAndShowsItsWin()
	{
		string served = Put(Path.Combine("POTD", Today), "Today", "Daily Author");
		string[] answers = Answers(served);
		string date = DateTime.Now.ToString("MMMM d, yyyy", CultureInfo.InvariantCulture);
		// One win is saved first; without any win the daily button is absent, as the last test
		// shows.
		SaveWithWins(1);
		StartVisited();
		string screen = Run("tap b_start", "wait 1", "screen");
		Assert.Contains("b_puzzleOfDay/Text: Daily Puzzle", screen);
		Assert.Contains("b_puzzleOfDay/t_date: " + date, screen);

		// the server lost between its check and the download: an error, and nothing is saved
		Run("tap b_puzzleOfDay");
		// The URL is switched right after the tap and restored once the screen is read, so only
		// calls made during that half second fail.
		Disconnect();
		screen = Run("wait 0.5", "screen");
		Reconnect();
		Assert.Contains("b_puzzleOfDay/t_progress: ERROR", screen);
		Assert.Contains("Dialog Box - Network Error/t_title: Network Error", screen);
		Assert.False(File.Exists(Path.Combine(dataPath, "Daily Puzzles", Today)));
		Run("tap b_left", "wait 1");

		screen = Run("tap b_puzzleOfDay", "wait 0.5", "screen");
		// The daily file is stored under Daily Puzzles with the server's relative path and must
		// equal the served text exactly.
		Assert.Equal(File.ReadAllText(served), File.ReadAllText(Path.Combine(dataPath, "Daily Puzzles", Today)));
		Assert.True(SavedToday().obtained);
		Assert.Contains("Puzzle Intro(Clone)/t_title: Daily Puzzle", screen);
		Assert.Contains("Puzzle Intro(Clone)/t_author: Daily Author", screen);
		Assert.Contains("Puzzle Intro(Clone)/t_date: " + date, screen);

		// progress goes to the daily save; the button shows it, and a tap resumes the saved file
		Run("wait 3");
		Enter(answers[0]);
		Run("tap b_quit", "wait 0.5", "tap b_left", "wait 2");
		Assert.Equal(1, SavedToday().puzzleData.answers);
		// The button reads solved clues over eight, here 1 / 8.
		Assert.Contains("b_puzzleOfDay/t_progress: 1 / 8", Run("screen"));
		Run("tap b_puzzleOfDay", "wait 3");
		Assert.Equal(answers[0], GameObject.Find("Clue 1").transform.Find("Answer").GetComponent<Text>().text);
		Enter(answers.Skip(1).ToArray());
		Run("wait 1", "touch", "wait 2");
		Assert.Equal((int)StageInfo.STAGE_STATE.COMPLETED, SavedToday().puzzleData.state);
		Assert.Contains("b_puzzleOfDay/t_progress: PERFECT", Run("screen"));
		// Only one GET for this year's POTD path may be logged, so resuming and finishing used the
		// saved file instead of downloading again.
		Assert.Equal(1, log.ToString().Split('\n').Count(l => l.StartsWith("GET ") && l.Contains("/POTD/" + DateTime.Now.Year)));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ADownloadBySharedCodeJoinsTheDownloadsAndKeepsItsProgress()
	{
		string shared = Share("ABC123", "My Puzzle", "Friend");
		StartVisited();
		// the server lost between the file's name and the file: an error, and nothing is added
		Run("tap b_downloads", "wait 1", "type if_searchCode abc123", "wait 0.1", "tap b_add");
		// Polls in 0.02-second steps, at most 60, until the name lookup appears in the log, so the
		// disconnect lands between that call and the file download.
		for (int frame = 0; frame < 60 && !log.ToString().Contains("getPuzzleName.php"); frame++) Run("wait 0.02");
		Disconnect();
		Run("wait 1");
		Reconnect();
		Assert.NotNull(GameObject.Find("Dialog Box - Network Error"));
		Assert.Null(GameObject.Find("Stage 1"));
		Assert.Empty(Saved<DownloadPuzzleData>("downloadPuzzleData.dat").puzzleInfoList);
		Run("tap b_left", "wait 1");

		// The lower-case code finds the upper-case share, and the save keeps the code as ABC123.
		Run("type if_searchCode abc123", "wait 0.1", "tap b_add", "wait 1");
		string screen = Run("screen");
		Assert.Contains("Stage 1/StageName/t_stageName: My Puzzle", screen);
		Assert.Contains("Stage 1/t_author: Friend", screen);
		DownloadPuzzleData saved = Saved<DownloadPuzzleData>("downloadPuzzleData.dat");
		Assert.Equal("ABC123", saved.puzzleContent.groupList[0].puzzleList.Single().shareCode);
		// The puzzle lives inside downloadPuzzleData.dat, not as a loose text file in the data
		// folder.
		Assert.False(File.Exists(Path.Combine(dataPath, "My Puzzle.txt")));

		screen = Run("tap Stage 1", "wait 0.5", "screen");
		Assert.Contains("Puzzle Intro(Clone)/t_title: My Puzzle", screen);
		Assert.Contains("Puzzle Intro(Clone)/t_author: Friend", screen);
		Run("wait 3");
		Enter(Answers(shared)[0]);
		Run("tap b_quit", "wait 0.5", "tap b_left", "wait 2");
		Assert.Equal(1, Saved<DownloadPuzzleData>("downloadPuzzleData.dat").puzzleInfoList[0].puzzleData.answers);
		Assert.NotNull(GameObject.Find("Search Puzzle"));
		// One of eight clues solved fills the button's middle progress to 1/8, that is 0.125.
		Assert.Equal(1f / 8, Find<StageButtonBehavior>("Stage 1").progress_mid.fillAmount);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TheSearchWantsSixCharactersAKnownCodeAndANewOne()
	{
		Share("ABC123", "My Puzzle", "Friend");
		StartVisited();
		Run("tap b_downloads", "wait 1");
		Assert.NotNull(GameObject.Find("Description Board"));
		Run("type if_searchCode abc12", "wait 0.1");
		// Five characters leave the add button disabled.
		Assert.False(Find<Button>("b_add").interactable);

		Run("type if_searchCode ZZZ999", "wait 0.1", "tap b_add", "wait 1");
		Assert.Equal("Puzzle not found!", Find<Text>("t_searchInfo").text);
		Run("type if_searchCode ABC123", "wait 0.1", "tap b_add", "wait 1");
		// Adding a known code a second time shows the exists message and still leaves a single
		// stage button.
		Run("type if_searchCode ABC123", "wait 0.1", "tap b_add", "wait 1");
		Assert.Equal("Puzzle already exists.", Find<Text>("t_searchInfo").text);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<StageButtonBehavior>());

		// the search bar is the Downloads group's only
		Run("tap b_back - Stage", "wait 1", "tap b_start", "wait 1", "tap Group I", "wait 1");
		Assert.Null(GameObject.Find("Search Puzzle"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void DeletingDownloads()
	{
		Share("AAAAAA", "First", "Ann");
		Share("BBBBBB", "Second", "Bob");
		StartVisited();
		Run("tap b_downloads", "wait 1");
		Run("type if_searchCode AAAAAA", "wait 0.1", "tap b_add", "wait 1", "type if_searchCode BBBBBB", "wait 0.1", "tap b_add", "wait 1");
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<StageButtonBehavior>().Length);

		// b_del enters delete mode and b_delete removes the first puzzle; the second then shows as
		// Stage 1, and delete mode stays on.
		Run("tap b_del", "wait 0.1", "tap b_delete", "wait 1");
		Assert.Contains("Stage 1/StageName/t_stageName: Second", Run("screen"));
		Assert.NotNull(GameObject.Find("b_delete"));
		Assert.Equal("Second.txt", Saved<DownloadPuzzleData>("downloadPuzzleData.dat").puzzleContent.groupList[0].puzzleList.Single().fileName);

		Run("tap b_delete", "wait 1");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<StageButtonBehavior>());
		// Deleting the last download empties the saved list and brings the description board back.
		Assert.Empty(Saved<DownloadPuzzleData>("downloadPuzzleData.dat").puzzleInfoList);
		Assert.NotNull(GameObject.Find("Description Board"));
		Assert.Empty(Player.errors);
	}

	// the editor's submit: the server keeps the puzzle under a new code, and the download by that code brings it back
	[Fact]
	public void ASubmittedPuzzleCanBeDownloadedByItsCode()
	{
		string text = File.ReadAllText(Path.Combine(Application.dataPath, "Resources", "Puzzles", "Group I", "puzzle-1.txt"));
		string file = Path.Combine(dataPath, "Editor Files", "Riddles.txt");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, text.Replace("#id#\npuzzle-1", "#id#\nRiddles").Replace("Puzzle Team", "Ann"));
		SaveWithWins(3);
		StartGame();
		// Rereads the line after #folderID# in the editor file on each call; that is where the
		// share code is written.
		Func<string> code = () => File.ReadAllLines(file).SkipWhile(l => l != "#folderID#").Skip(1).First();
		Run("tap b_edit", "wait 1", "tap b_submit", "wait 0.5");
		Assert.Contains("Dialog Box - Submit Stage/t_title: Submit Masterpiece", Run("screen"));

		// no server: no share code is made, and the error shows
		Disconnect();
		Run("tap b_left", "wait 0.5");
		Reconnect();
		// With the server cut before the confirm, the folder id stays empty and the network error
		// shows.
		Assert.Equal("", code());
		Assert.NotNull(GameObject.Find("Dialog Box - Network Error"));
		Run("tap b_left", "wait 1");

		// the server lost after the code is made: a submit again keeps that one code
		Run("tap b_submit", "wait 0.5", "tap b_left");
		Disconnect();
		Run("wait 0.5");
		Reconnect();
		string made = code();
		// Cutting the server just after the confirm still leaves a code of six upper-case letters
		// or digits in the file, which the next submit must keep.
		Assert.Matches("^[A-Z0-9]{6}$", made);
		Run("tap b_left", "wait 1");
		Run("tap b_submit", "wait 0.5", "tap b_left", "wait 0.5");

		Assert.Equal(made, code());
		// After a successful submit the file records it under #submitted#, and the submit button
		// shows the code.
		Assert.Contains("#submitted#\n1\n", File.ReadAllText(file));
		Assert.Contains("b_submit/Text: " + code(), Run("screen"));
		// The server stores the puzzle at the same User Submit/download layout that Share uses, so
		// the search below finds it.
		Assert.True(File.Exists(Path.Combine(serverFolder, "User Submit", "download", code(), "Riddles.txt")));
		Run("wait 1.5");
		Assert.Contains("Dialog Box - Share/t_message: Puzzle submitted with share code: " + code() + ".", Run("screen"));

		Run("tap b_right", "wait 1", "tap b_back - Edit", "wait 1", "tap b_downloads", "wait 1");
		Run("type if_searchCode " + code(), "wait 0.1", "tap b_add", "wait 1");
		Assert.Contains("Stage 1/t_author: Ann", Run("screen"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void WithoutTheServerTheDailyButtonAndTheSearchReportANetworkError()
	{
		// Set before the game starts, so no call in this test reaches the test server.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9");
		StartVisited();
		Run("tap b_start", "wait 1");
		Assert.Null(GameObject.Find("b_puzzleOfDay"));

		// after a first win, back through the stage list, the daily button shows, in error
		Info.setCurrentGroup(0);
		Info.setCurrentStage(0);
		Info.SaveCurrentPuzzleData(0, 255, 30f);
		// A win is saved directly through Info and the scene is switched; going back through the
		// stage list then rebuilds the menu with the daily button, which shows ERROR.
		Info.switchScene(1, 0);
		Run("wait 1", "tap b_back - Stage", "wait 1");
		Assert.Contains("b_puzzleOfDay/t_progress: ERROR", Run("screen"));
		Run("tap b_puzzleOfDay", "wait 0.5");
		GameObject dialog = GameObject.Find("Dialog Box - Network Error");
		Assert.Equal("Network Error", dialog.GetComponent<DialogBoxScript>().dialogTitle.text);
		// The error dialog must be a direct child of the object named Canvas.
		Assert.Equal("Canvas", dialog.transform.parent.name);
		Run("tap b_left", "wait 1");
		Assert.Null(GameObject.Find("Dialog Box - Network Error"));

		Run("tap b_back - Group", "wait 1", "tap b_downloads", "wait 1", "type if_searchCode ABC123", "wait 0.1", "tap b_add", "wait 1");
		Assert.NotNull(GameObject.Find("Dialog Box - Network Error"));
		Assert.Empty(Player.errors);
	}
}
