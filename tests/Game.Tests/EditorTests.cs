/*
 * Drives the puzzle editor with typed commands and checks the scene name, the "screen" printout,
 * input fields, the letter bank and the text files written under "Editor Files". Most tests begin
 * with OpenEditorList, which needs a save with three wins, then NewPuzzle, which lands in the
 * _edit scene with a new "Edit file N.txt". Fill types clue and answer pairs from the answers
 * array, and SaveAndQuit confirms the quit dialog to get back to the editor list in _menu. Bank
 * renders each capsule as its letter and count in capsule order, e.g. "C1 A1 T1" after CAT.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorTests : GameTest
{
	// 8 answers over exactly 14 letters: with 8 clues, a 100% puzzle
	static readonly string[] answers = { "CAT", "DOG", "BIRD", "HEN", "LION", "GOAT", "HORSE", "BAT" };

	string Folder { get { return Path.Combine(dataPath, "Editor Files"); } }
	static string Percentage { get { return Find<Text>("t_percentage").text; } }
	static string Bank()
	{
		return string.Join(" ", Find<Editor_LetterBank>("Editor Controller").GetCapsuleList().Cast<GameObject>()
			.Select(c => c.GetComponent<CapsuleButtonBehavior>()).Select(c => c.GetLetterType() + c.GetLetterCount()));
	}

	// three wins, the main menu's editor button: the editor list
	void OpenEditorList()
	{
		SaveWithWins(3);
		StartGame();
		Run("tap b_edit", "wait 1");
	}

	// "+" opens a new puzzle; the first visit's welcome dialog is closed
	void NewPuzzle(bool firstVisit = true)
	{
		Run("tap b_new", "wait 1.5");
		if (firstVisit) Run("tap b_left", "wait 0.5");
	}

	void Fill(int count)
	{
		// count may be at most 8, the length of answers; clue i gets the text "Clue i".
		for (int i = 0; i < count; i++) Run("type if_clue" + (i + 1) + " Clue " + (i + 1), "type if_answer" + (i + 1) + " " + answers[i]);
	}

	void SaveAndQuit()
	{
		// b_left confirms the quit dialog; after it the tests find the file saved and the _menu
		// scene open.
		Run("tap b_quit", "wait 0.5", "tap b_left", "wait 1");
	}

	[Fact]
	public void TheEditorIsLockedBeforeThreeWins()
	{
		SaveWithWins(2);
		StartGame();
		Run("tap b_edit", "wait 0.5");
		// With two wins the editor button only shows the locked dialog, and the editor list panel
		// is never created.
		Assert.Contains("Dialog Box - Unlock Puzzle Editor/t_title: Puzzle Editor Locked", Run("screen"));
		Assert.Null(GameObject.Find("Panel_EditorSelect"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ANewPuzzleIsTypedNamedSavedAndListedWithItsPercentage()
	{
		OpenEditorList();
		Assert.Contains("No Puzzles/Text: Make your own puzzles!", Run("screen"));
		NewPuzzle();
		Assert.Equal("_edit", Player.sceneName);
		// The new puzzle is saved at once under the default name that the name field shows.
		Assert.True(File.Exists(Path.Combine(Folder, "Edit file 1.txt")));
		Assert.Equal("Edit file 1", Find<InputField>("if_filename").text);

		Run("type if_clue1 Purrs", "type if_answer1 cat");
		// Answers are upper-cased as they are typed.
		Assert.Equal("CAT", Find<InputField>("if_answer1").text);
		Assert.Equal("C1 A1 T1", Bank());
		Assert.Equal("13%", Percentage);
		Fill(7);
		Assert.Equal("88%", Percentage);

		// a 15th letter does not fit: the error, and the answer is cleared
		Run("type if_answer8 fox", "wait 0.1");
		Assert.Contains("'F' does not fit in the Letter Bank.", Run("screen"));
		Assert.Equal("", Find<InputField>("if_answer8").text);
		// After seven answers the bank already holds 14 distinct letters (C A T D O G B I R H E N
		// L S), so FOX's F is refused and the count stays 14.
		Assert.Equal(14, Find<Editor_LetterBank>("Editor Controller").GetCapsuleList().Count);

		// the name renames the file; a name in use is refused
		Run("type if_filename Animals", "type if_author Ann");
		Assert.True(File.Exists(Path.Combine(Folder, "Animals.txt")));
		Assert.False(File.Exists(Path.Combine(Folder, "Edit file 1.txt")));
		// A copy under the name Taken puts that name in use; it is deleted again so that the later
		// save and listing see only Animals.txt.
		File.WriteAllText(Path.Combine(Folder, "Taken.txt"), File.ReadAllText(Path.Combine(Folder, "Animals.txt")));
		Run("type if_filename Taken", "wait 0.1");
		Assert.Contains("Puzzle name 'Taken' already exists. Choose a different name.", Run("screen"));
		// The refused name reverts to the current one.
		Assert.Equal("Animals", Find<InputField>("if_filename").text);
		File.Delete(Path.Combine(Folder, "Taken.txt"));

		SaveAndQuit();
		Assert.Equal("_menu", Player.sceneName);
		string screen = Run("screen");
		Assert.Contains("In Progress/Puzzle Edit Button(Clone)/b_puzzle/t_name: Animals", screen);
		Assert.Contains("In Progress/Puzzle Edit Button(Clone)/t_percentage: 88%", screen);
		string file = File.ReadAllText(Path.Combine(Folder, "Animals.txt"));
		Assert.Contains("#author#\nAnn\n", file);
		// The file stores the percentage as a bare number.
		Assert.Contains("#percentage#\n88\n", file);
		Assert.Contains("#answers#\nCAT\nDOG\n", file);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void APuzzleIsOpenedChangedResetAndDeleted()
	{
		OpenEditorList();
		NewPuzzle();
		Run("type if_clue1 Purrs", "type if_answer1 cat");
		SaveAndQuit();

		// b_puzzle is the one listed puzzle's button, and it reopens that puzzle in the editor.
		Run("tap b_puzzle", "wait 1");
		Assert.Equal("_edit", Player.sceneName);
		Assert.Equal("Purrs", Find<InputField>("if_clue1").text);
		Assert.Equal("C1 A1 T1", Bank());
		Run("type if_answer1 cot");
		// All of CAT's capsules empty and go, then COT's letters are added in typing order.
		Assert.Equal("C1 O1 T1", Bank());

		Run("tap b_reset", "wait 0.5");
		Assert.Contains("Dialog Box - Reset/t_title: Reset Puzzle", Run("screen"));
		Run("tap b_left", "wait 0.5");
		Assert.Equal("", Find<InputField>("if_clue1").text);
		Assert.Equal("", Find<InputField>("if_answer1").text);
		Assert.Equal("", Bank());
		Assert.Equal("0%", Percentage);
		SaveAndQuit();
		Assert.Contains("Puzzle Edit Button(Clone)/t_percentage: 0%", Run("screen"));
		// An empty answer is written as blank in the file.
		Assert.Contains("#answers#\nblank\n", File.ReadAllText(Path.Combine(Folder, "Edit file 1.txt")));

		// delete mode shows each puzzle's delete button
		Run("tap b_delete");
		// In delete mode the new-puzzle button is disabled.
		Assert.False(Find<Button>("b_new").interactable);
		Run("tap b_deletePuzzle", "wait 1");
		Assert.False(File.Exists(Path.Combine(Folder, "Edit file 1.txt")));
		Assert.Null(GameObject.Find("Puzzle Edit Button(Clone)"));
		Assert.Contains("No Puzzles/Text: Make your own puzzles!", Run("screen"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TheToolbarsTestPlaysThePuzzleAndItsQuitReturnsToTheEditor()
	{
		OpenEditorList();
		Info.SetGameVisited(true);
		NewPuzzle();
		Run("type if_clue1 Purrs", "type if_answer1 cat", "tap b_test", "wait 0.5");
		Assert.Contains("Dialog Box - Test/t_title: Test Puzzle", Run("screen"));
		Run("tap b_left", "wait 3");
		Assert.Equal("_game", Player.sceneName);
		// Confirming the test dialog has saved the file before the game scene plays it.
		Assert.Contains("#answers#\nCAT\n", File.ReadAllText(Path.Combine(Folder, "Edit file 1.txt")));
		Assert.Contains("Clue 1/Question: Purrs", Run("screen"));
		// Letter buttons are tapped by name to type the answer in play.
		Run("tap Letter C", "tap Letter A", "tap Letter T", "wait 1");
		Assert.Contains("Clue 1/Answer: CAT", Run("screen"));

		Run("tap b_quit", "wait 0.5");
		Assert.Contains("Dialog Box - Edit/t_title: Exit Testing", Run("screen"));
		// Confirming Exit Testing returns to the editor with the puzzle as it was.
		Run("tap b_left", "wait 1.5");
		Assert.Equal("_edit", Player.sceneName);
		Assert.Equal("Purrs", Find<InputField>("if_clue1").text);
		Assert.Equal("C1 A1 T1", Bank());
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ACompletePuzzleIsListedUnderMyPuzzlesAndPlays()
	{
		OpenEditorList();
		Info.SetGameVisited(true);
		NewPuzzle();
		Fill(8);
		Assert.Equal("100%", Percentage);
		Run("type if_filename Animals");
		SaveAndQuit();
		string screen = Run("screen");
		// At 100% the puzzle is listed under Completed, and its entry offers Submit.
		Assert.Contains("Completed/Puzzle Edit Button(Clone)/b_puzzle/t_name: Animals", screen);
		Assert.Contains("Completed/Puzzle Edit Button(Clone)/b_submit/Text: Submit", screen);

		// Back and start lead to group select, where the My Puzzles entry counts the one completed
		// puzzle and then lists it as Stage 1.
		Run("tap b_back - Edit", "wait 1", "tap b_start", "wait 1");
		Assert.Contains("b_myPuzzles/t_count: 1", Run("screen"));
		Run("tap b_myPuzzles", "wait 1");
		Assert.Contains("Content/Stage 1/StageName/t_stageName: Animals", Run("screen"));

		Run("tap Stage 1", "wait 3");
		Assert.Equal("_game", Player.sceneName);
		// Each answer is tapped letter by letter with 1.2 seconds after it; the win message shows
		// once all eight are in.
		foreach (string answer in answers) { Run(answer.Select(c => "tap Letter " + c).ToArray()); Run("wait 1.2"); }
		Run("wait 1");
		Assert.Contains("Win Message(Clone)/t_time: 00:", Run("screen"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TheEditorsPercentageIsWholeOnlyWithAllFourteenLetters()
	{
		OpenEditorList();
		NewPuzzle();
		Run("type if_clue1 Purrs");
		Assert.Equal("5%", Percentage);		// 12 of 206
		Fill(8);
		Assert.Equal("100%", Percentage);
		Run("type if_answer7 hero");			// no S: 13 letters
		Assert.Equal("99%", Percentage);
	}

	[Fact]
	public void TheLetterBankCountsEachLetterOfEveryAnswer()
	{
		OpenEditorList();
		NewPuzzle();
		Run("type if_answer1 banana", "type if_answer2 café");
		// The é of café counts as E, and A4 is banana's three A plus café's one.
		Assert.Equal("B1 A4 N2 C1 F1 E1", Bank());
		Run("type if_answer1 bean");			// the old answer's letters go back
		// Banana's letters go out first (B and N empty and go, A drops to 1), then bean's come in,
		// with new capsules at the end: B, E to 2, A to 2, N.
		Assert.Equal("A2 C1 F1 E2 B1 N1", Bank());
		Run("type if_answer2 café");			// the same answer again changes nothing
		Assert.Equal("A2 C1 F1 E2 B1 N1", Bank());
		Run("type if_answer2 ");
		// Clearing answer 2 takes café's letters out, so C and F go and A and E drop to 1.
		Assert.Equal("A1 E1 B1 N1", Bank());
	}

	[Fact]
	public void ChangingASubmittedPuzzleMakesItUnsubmitted()
	{
		OpenEditorList();
		NewPuzzle();
		Fill(8);
		Run("type if_filename Animals");
		SaveAndQuit();
		// as the submit leaves it
		string path = Path.Combine(Folder, "Animals.txt");
		File.WriteAllText(path, File.ReadAllText(path).Replace("#submitted#\n0", "#submitted#\n1").Replace("#folderID#\n", "#folderID#\nAB12CD"));
		// A reset player and a fresh start make the game read the edited file.
		Player.Reset();
		StartGame();
		Run("tap b_edit", "wait 1");
		// A submitted puzzle shows its folder ID on the submit button and gets a share button.
		Assert.Contains("b_submit/Text: AB12CD", Run("screen"));
		Assert.NotNull(GameObject.Find("b_share"));

		Run("tap b_puzzle", "wait 1");
		SaveAndQuit();
		// Opening and saving without a change keeps the submission.
		Assert.Contains("#submitted#\n1\n\n#folderID#\nAB12CD\n", File.ReadAllText(path));

		Run("tap b_puzzle", "wait 1", "type if_clue1 Meows");
		SaveAndQuit();
		// Any edit, here a new clue, clears the submitted flag and the folder ID.
		Assert.Contains("#submitted#\n0\n\n#folderID#\n\n", File.ReadAllText(path));
		Assert.Contains("b_submit/Text: Submit", Run("screen"));
		Assert.Empty(Player.errors);
	}
}
