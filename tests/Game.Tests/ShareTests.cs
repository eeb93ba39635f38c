/*
 * Drives the game's share flows with scripted taps and waits, then checks the Android intent, SMS
 * composer and URL calls printed to the log, along with the images written under dataPath. Each
 * test starts the game, runs commands through Run, and asserts on the screen dump, the log and the
 * files. Each ends by requiring an empty Player.errors. SharedFile reads the shared image path
 * from the most recent printed EXTRA_STREAM line, so it follows whichever share ran last. Image
 * decodes a written JPEG so its size can be checked.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShareTests : GameTest
{
	const string link = "http://short.example/cw-share";

	// the file an Android share intent carries, from its printed EXTRA_STREAM
	string SharedFile()
	{
		// Last takes the newest EXTRA_STREAM line, so after two shares this returns the second
		// share's file. It throws if no such line was printed.
		string line = log.ToString().Split('\n').Last(l => l.Contains("EXTRA_STREAM"));
		int at = line.LastIndexOf("file://") + "file://".Length;
		return line.Substring(at, line.IndexOf('"', at) - at);
	}

	static Texture2D Image(string path)
	{
		// LoadImage resizes this 1x1 texture to the decoded picture, so width and height then
		// describe the file.
		Texture2D image = new Texture2D(1, 1);
		Assert.True(image.LoadImage(File.ReadAllBytes(path)));
		return image;
	}

	[Fact]
	public void SharingTheGameFromTheMainMenu()
	{
		StartGame();
		Run("tap b_share", "wait 0.5");
		Assert.Contains("Panel_Main Menu/Dialog Box - Share/t_title: Share the Love", Run("screen"));
		Run("tap b_left", "wait 0.2");
		Assert.Contains("Dialog Box - Share/t_title: Share Method", Run("screen"));
		Run("tap b_others", "wait 1");
		Assert.Null(GameObject.Find("Dialog Box - Share"));
		string printed = log.ToString();
		Assert.Contains("Intent.setAction(\"android.content.Intent.ACTION_SEND\")", printed);
		Assert.Contains("Intent.setType(\"image/jpeg\")", printed);
		// Single also requires that exactly one EXTRA_TEXT line was printed.
		Assert.Contains(link, printed.Split('\n').Single(l => l.Contains("EXTRA_TEXT")));
		Assert.Contains("currentActivity.startActivity(android.content.Intent)", printed);
		// From the main menu, the promo image is shared byte for byte.
		Assert.Equal(File.ReadAllBytes(Path.Combine(dataPath, "Promo Image", "cw_promo.jpg")), File.ReadAllBytes(SharedFile()));
		Assert.EndsWith(".jpg", SharedFile());

		// The second round picks SMS instead of the chooser.
		Run("tap b_share", "wait 0.5", "tap b_left", "wait 0.2", "tap b_sms", "wait 1");
		// The EXTRA_TEXT line from the first share also holds the link, so it is excluded. The one
		// remaining line with the link must be the SMS composer call.
		Assert.Contains("showSMSComposer: ", log.ToString().Split('\n').Single(l => l.Contains(link) && !l.Contains("EXTRA_TEXT")));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void SharingAWinMakesThePuzzlePreview()
	{
		StartGame();
		Info.SetGameVisited(true);
		Run("tap b_start", "wait 1", "tap Group I", "wait 1", "tap Stage 2", "wait 3");
		string[] puzzle = File.ReadAllLines(Path.Combine(Application.dataPath, "Resources", "Puzzles", "Group I", Stages.Group_01[1] + ".txt"));
		// These are the eight lines after the "#questions#" marker. The answers below are the
		// eight after "#answers#", each typed one letter tap at a time and followed by a 1.2
		// second wait.
		string[] questions = puzzle.Skip(Array.IndexOf(puzzle, "#questions#") + 1).Take(8).ToArray();
		foreach (string answer in puzzle.Skip(Array.IndexOf(puzzle, "#answers#") + 1).Take(8))
			Run(answer.Select(c => "tap Letter " + c).Concat(new[] { "wait 1.2" }).ToArray());
		Run("wait 1", "tap b_share", "wait 0.5", "tap b_left", "wait 1");

		// the preview shows the puzzle under the win, then the screenshot is pasted into the frame
		string screen = Run("screen");
		Assert.Contains("Canvas - Win Preview/Preview Generator/t_author: Group I, Stage 2", screen);
		for (int i = 0; i < 8; i++) Assert.Contains("Preview Generator/Clue " + (i + 1) + "/Question: " + questions[i] + "\n", screen);
		// While the preview is being built, the method buttons are not shown yet.
		Assert.Null(GameObject.Find("b_others"));
		Run("wait 2");
		string preview = Path.Combine(dataPath, "Screen Grabs", "puzzlePreview.jpg");
		Texture2D image = Image(preview);
		Assert.Equal(new[] { 1200, 630 }, new[] { image.width, image.height });
		// The Screen Grabs folder holds only the preview, with no other captures left beside it.
		Assert.Equal(new[] { "puzzlePreview.jpg" }, Directory.GetFiles(Path.GetDirectoryName(preview)).Select(Path.GetFileName));

		Run("tap b_others", "wait 1.5");
		Assert.Null(GameObject.Find("Preview Generator"));
		Assert.Contains("I just beat Group I, Stage 2 in ", log.ToString().Split('\n').Single(l => l.Contains("EXTRA_TEXT")));
		Assert.Equal(File.ReadAllBytes(preview), File.ReadAllBytes(SharedFile()));
		Assert.EndsWith(".jpg", SharedFile());
		// closing the dialog and the preview gave touch back and opened no other dialog
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<ShareChooseMethod>());
		Run("touch", "wait 1");
		Assert.Equal("_menu", Player.sceneName);
		Assert.Empty(Player.errors);
	}

	// a submitted puzzle in the editor list: its submit button (already submitted) offers the share
	[Fact]
	public void SharingASubmittedPuzzleShowsItsCode()
	{
		string text = File.ReadAllText(Path.Combine(Application.dataPath, "Resources", "Puzzles", "Group I", "puzzle-1.txt"));
		// This turns the bundled puzzle into a submitted user puzzle with id, author, submitted
		// flag 1 and folder ID K7Q2ZP. The replacements need the exact text, newlines included, so
		// a mismatch leaves the file unchanged.
		text = text.Replace("#id#\npuzzle-1", "#id#\nMy Riddles").Replace("Puzzle Team", "Ann").Replace("#submitted#\n0\n\n#folderID#\n", "#submitted#\n1\n\n#folderID#\nK7Q2ZP");
		Directory.CreateDirectory(Path.Combine(dataPath, "Editor Files"));
		File.WriteAllText(Path.Combine(dataPath, "Editor Files", "mine.txt"), text);
		StartGame();
		Info.switchScene(1, 3);
		Run("wait 1");
		Run("tap b_submit", "wait 0.5");
		// The folder ID written above is shown as the share code.
		Assert.Contains("Dialog Box - Share/t_message: Puzzle submitted with share code: K7Q2ZP.", Run("screen"));

		Run("tap b_left", "wait 3");
		string screen = Run("screen");
		Assert.Contains("Canvas/Puzzle Preview Generate/t_author: 'My Riddles', by Ann\n", screen);
		Assert.Contains("Canvas/Puzzle Preview Generate/t_shareCode: K7Q2ZP\n", screen);
		Assert.Contains("Puzzle Preview Generate/Clue 8/Question: Small red fruit with seeds on the outside\n", screen);
		// The preview grab is written at the same 1200 pixel width as a win preview.
		Assert.Equal(1200, Image(Path.Combine(dataPath, "Screen Grabs", "puzzlePreview.jpg")).width);
		Run("tap b_others", "wait 1.5");
		Assert.Contains("' & enter the code K7Q2ZP. — ", log.ToString().Split('\n').Single(l => l.Contains("EXTRA_TEXT")));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ShareAppOpensTheSmsComposer()
	{
		StartGame();
		Run("tap b_start", "wait 1", "tap b_shareApp", "wait 0.5");
		Assert.Contains("Canvas/Dialog Box - Share Game/t_title: Add More Levels", Run("screen"));
		Run("tap b_left", "wait 1");
		Assert.Null(GameObject.Find("Dialog Box - Share Game"));
		Assert.Contains("EtceteraAndroid.showSMSComposer: ", log.ToString());
		Assert.Contains("Get it... " + link, log.ToString());
		Assert.Empty(Player.errors);
	}

	// the social page: the app's page, and the browser's when the app did not take over within a second
	[Fact]
	public void TheSocialPageButtonFallsBackToTheBrowser()
	{
		StartGame();
		const string browser = "OpenURL: https://www.facebook.com/pages/";
		Run("tap b_facebook", "wait 0.1");
		GameObject.Find("b_facebook").SendMessage("OnApplicationPause");
		Run("wait 2");
		Assert.Contains("OpenURL: fb://page/", log.ToString());
		Assert.DoesNotContain(browser, log.ToString());

		// the game was in the background before the tap
		GameObject.Find("b_facebook").SendMessage("OnApplicationPause");
		// No pause follows this tap, so after two seconds the browser address is opened as well.
		Run("tap b_facebook", "wait 2");
		Assert.Contains(browser, log.ToString());
		Assert.Empty(Player.errors);
	}

	// a win screen ignores touch while its share dialog is up; "Not yet" gives it back
	[Fact]
	public void TheGroupWinIgnoresTouchWhileSharing()
	{
		StartGame();
		Info.setCurrentGroup(0);
		Info.switchScene(6, 1);
		Run("wait 5", "tap b_share", "wait 0.5");
		// The share dialog sits under the background canvas of the win screen.
		Assert.Equal("Canvas - background", GameObject.Find("Dialog Box - Share").transform.parent.name);
		// While the dialog is up, this touch must leave the scene at _groupWin.
		Run("touch", "wait 1");
		Assert.Equal("_groupWin", Player.sceneName);
		Run("tap b_right", "wait 2");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<ShareChooseMethod>());
		Run("touch", "wait 1");
		Assert.Equal("_menu", Player.sceneName);
		Assert.Empty(Player.errors);
	}
}
