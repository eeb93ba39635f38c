using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
	// the answers of a built-in stage, from its puzzle file
	static string[] Answers(int group, int stage)
	{
		// The folder comes from groupNames[group] but the file name from Stages.Group_01; every
		// caller here passes group 0.
		string file = Path.Combine(Application.dataPath, "Resources", "Puzzles", Stages.groupNames[group], Stages.Group_01[stage] + ".txt");
		string[] lines = File.ReadAllLines(file);
		int at = Array.IndexOf(lines, "#answers#");
		// The eight lines after the #answers# marker, one answer per clue in clue order.
		return lines.Skip(at + 1).Take(8).ToArray();
	}

	// the start command, Group I, stage N (welcome dialog seen unless asked for)
	void OpenStage(int stage, bool firstGame = false)
	{
		StartGame();
		// Setting the visited flag and saving before navigation keeps the welcome dialog from
		// opening over the stage; HelpAndTheWelcomeDialog passes firstGame to see it.
		if (!firstGame) { Info.SetGameVisited(true); Info.Save(); }
		// Stage buttons are numbered from 1, so stage index 0 taps Stage 1; the three-second wait
		// comes before the scene is checked.
		Run("tap b_start", "wait 1", "tap Group I", "wait 1", "tap Stage " + (stage + 1), "wait 3");
		Assert.Equal("_game", Player.sceneName);
	}

	string Enter(string word)
	{
		// One tap command per character, all in one Run call; for example CAT becomes tap Letter
		// C, tap Letter A, tap Letter T.
		return Run(word.Select(c => "tap Letter " + c).ToArray());
	}

	// the very first game's welcome dialog
	static bool Welcome() { return UnityEngine.Object.FindObjectsOfType<DialogBoxScript>().Any(d => d.name.StartsWith("Dialog Box - Welcom")); }

	static Text Answer(int clue) { return GameObject.Find("Clue " + (clue + 1)).transform.Find("Answer").GetComponent<Text>(); }
	static string Typed { get { return Find<Text>("t_answer").text; } }
	/// <summary>
	/// Uses left on a letter's capsule, read from the object named Letter followed by that
	/// character.
	/// </summary>
	static int Count(char letter) { return GameObject.Find("Letter " + letter).GetComponent<CapsuleButtonBehavior>().GetLetterCount(); }

	PuzzleData Saved(int stage)
	{
		// Reads the save straight from disk; group 0's entry for the stage holds the answer bits,
		// hints, state and seconds checked below.
		using (FileStream file = File.OpenRead(Path.Combine(dataPath, "playerData.dat")))
			return ((GameData)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(file)).groupData[0].puzzleData[stage];
	}

	[Fact]
	public void AStageShowsItsCluesAndLetterBank()
	{
		OpenStage(0);
		string[] answers = Answers(0, 0);
		string screen = Run("screen");
		for (int i = 0; i < 8; i++) {
			// Before any answer, each clue shows its length, two spaces and Letters, e.g. a
			// five-letter answer shows 5  Letters. The question text must not be empty.
			Assert.Contains("Clue " + (i + 1) + "/Answer: " + answers[i].Length + "  Letters", screen);
			Assert.DoesNotContain("Clue " + (i + 1) + "/Question: \n", screen);
		}
		CapsuleButtonBehavior[] capsules = UnityEngine.Object.FindObjectsOfType<CapsuleButtonBehavior>();
		// This stage shows 14 capsules, the same bank size PuzzleTests requires of every bundled
		// puzzle.
		Assert.Equal(14, capsules.Length);
		foreach (CapsuleButtonBehavior capsule in capsules.Where(c => c.GetLetterCount() > 0))
			Assert.Contains("Letter " + capsule.GetLetterType() + "/t_count: " + string.Concat(answers).Count(c => c.ToString() == capsule.GetLetterType()), screen);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TypingAnswersWithTheCapsules()
	{
		OpenStage(0);
		string[] answers = Answers(0, 0);
		string first = answers[0];
		int before = Count(first[0]);

		// a right answer is solved and saved at once
		Enter(first);
		Assert.Equal(first, Answer(0).text);
		// Solving uses one from the first letter's count, e.g. 3 before becomes 2.
		Assert.Equal(before - 1, Count(first[0]));
		// answers is a bit set, one bit per clue: clue 1 gives 1, clue 3 alone gives 4, and 255
		// means all eight.
		Assert.Equal(1, Saved(0).answers);
		Assert.Equal((int)StageInfo.STAGE_STATE.IN_PROGRESS, Saved(0).state);
		// After 1.2 seconds the solved word must have left the typing box.
		Run("wait 1.2");
		Assert.Equal("", Typed);

		// the delete capsule gives the last letter back; clear empties the box
		string second = answers[1];
		Enter(second.Substring(0, 2));
		// The count is read with two letters typed, so deleting the last one must give exactly one
		// back to second[1]'s capsule.
		int last = Count(second[1]);
		Run("tap Delete Button");
		Assert.Equal(second.Substring(0, 1), Typed);
		Assert.Equal(last + 1, Count(second[1]));
		Run("tap b_clear");
		Assert.Equal("", Typed);

		// a wrong word stays in the box
		Enter(string.Concat(second.Reverse()) == second ? second + second[0] : string.Concat(second.Reverse()));
		Run("wait 1.2");
		Assert.NotEqual("", Typed);
		Assert.Equal(1, Saved(0).answers);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void HintsRevealFirstLettersThenOpenTheStore()
	{
		OpenStage(0);
		string[] answers = Answers(0, 0);
		Run("tap b_hint", "wait 0.5");
		Assert.NotNull(GameObject.Find("Dialog Box - Hint"));
		Run("tap b_top", "wait 1");
		// The first hint reveals one leading letter of clue 1 plus three dots, and t_hintCount
		// drops to 1.
		Assert.Equal(answers[0].Substring(0, 1) + "...", Answer(0).text);
		Assert.Equal("1", Find<Text>("t_hintCount").text);

		Run("wait 1", "tap b_hint", "wait 0.5", "tap b_top", "wait 1");
		// The second hint reveals two letters; an answer of two letters or fewer shows whole with
		// no dots, e.g. GO stays GO while HOUSE shows HO...
		Assert.Equal(answers[0].Length <= 2 ? answers[0] : answers[0].Substring(0, 2) + "...", Answer(0).text);
		// The log shows an interstitial video was requested at the second hint and was not ready.
		Assert.Contains("interstitial_video - not ready", log.ToString());

		Run("wait 1", "tap b_hint", "wait 0.5", "tap b_top", "wait 1");
		// With no hints left, a third request opens the store, and the save keeps hints at 2.
		Assert.Equal("_store", Player.sceneName);
		Assert.Equal(2, Saved(0).hints);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void SolvingWithoutThePurchaseSavesAndOpensTheStore()
	{
		OpenStage(0);
		Enter(Answers(0, 0)[0]);
		// b_mid on the hint dialog, without the purchase, opens the store, while the answer solved
		// just before is already saved.
		Run("wait 1.2", "tap b_hint", "wait 0.5", "tap b_mid", "wait 1");
		Assert.Equal("_store", Player.sceneName);
		Assert.Equal(1, Saved(0).answers);
	}

	[Fact]
	public void ResettingAStage()
	{
		OpenStage(0);
		string[] answers = Answers(0, 0);
		int before = Count(answers[0][0]);
		Enter(answers[0]);
		Run("wait 1.2", "tap b_hint", "wait 0.5", "tap b_top", "wait 1");
		Run("tap b_reset", "wait 0.5");
		Assert.NotNull(GameObject.Find("Dialog Box - Reset"));
		Run("tap b_left", "wait 1");

		// After reset, the clues show lengths again, the capsule count returns to its value before
		// the first answer, and t_hintCount is back to 2 although a hint was used.
		Assert.Equal(answers[0].Length + "  Letters", Answer(0).text);
		Assert.Equal(answers[1].Length + "  Letters", Answer(1).text);
		Assert.Equal(before, Count(answers[0][0]));
		Assert.Equal("2", Find<Text>("t_hintCount").text);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void QuittingSavesAndOpeningAgainResumes()
	{
		OpenStage(0);
		string[] answers = Answers(0, 0);
		// Solving only clue 3 sets bit 2, so the save holds 4 after quitting.
		Enter(answers[2]);
		Run("wait 1.2", "tap b_hint", "wait 0.5", "tap b_top", "wait 2");
		Run("tap b_quit", "wait 0.5");
		Assert.NotNull(GameObject.Find("Dialog Box - Quit"));
		Run("tap b_left", "wait 1");
		Assert.Equal("_menu", Player.sceneName);
		// Quitting returns to the menu's stage list, one button per stage of Group I.
		Assert.Equal(Stages.Group_01.Length, UnityEngine.Object.FindObjectsOfType<StageButtonBehavior>().Length);
		PuzzleData saved = Saved(0);
		Assert.Equal(4, saved.answers);
		Assert.Equal(1, saved.hints);
		Assert.True(saved.seconds > 3);

		Run("tap Stage 1", "wait 3");
		Assert.Equal(answers[2], Answer(2).text);
		Assert.Equal(answers[0].Substring(0, 1) + "...", Answer(0).text);
		Assert.Equal("1", Find<Text>("t_hintCount").text);
		// The timer resumes from the saved seconds and may have advanced since, so only a lower
		// bound is checked; the message prints both values on failure.
		Assert.True(Find<QuestionViewController>("GameController").timer >= saved.seconds, Find<QuestionViewController>("GameController").timer + " vs " + saved.seconds);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void SwappingMovesTheCapsules()
	{
		OpenStage(0);
		Vector3[] before = UnityEngine.Object.FindObjectsOfType<CapsuleButtonBehavior>().Select(c => c.transform.localPosition).ToArray();
		Run("tap b_swap", "wait 0.5");
		Vector3[] after = UnityEngine.Object.FindObjectsOfType<CapsuleButtonBehavior>().Select(c => c.transform.localPosition).ToArray();
		Assert.NotEqual(before, after);
		// Sorted by x then y, both position sets must be equal, so a swap only moves capsules
		// among the same places, while the unsorted arrays must differ.
		Assert.Equal(before.OrderBy(p => p.x).ThenBy(p => p.y), after.OrderBy(p => p.x).ThenBy(p => p.y));

		// Escape still opens the quit dialog after a swap
		Run("wait 1", "key escape", "wait 0.5");
		Assert.NotNull(GameObject.Find("Dialog Box - Quit"));
	}

	[Fact]
	public void WinningAStageAndAGroup()
	{
		// all of Group I but the second stage is won
		StageInfo stageInfo = new GameObject("LoadStageInfo").AddComponent<StageInfo>();
		stageInfo.SetGameVisited(true);
		stageInfo.setCurrentGroup(0);
		for (int i = 0; i < Stages.Group_01.Length; i++) {
			if (i == 1) continue;
			stageInfo.setCurrentStage(i);
			stageInfo.SaveCurrentPuzzleData(0, 255, 30f);
		}
		Player.Reset();
		OpenStage(1);
		foreach (string answer in Answers(0, 1)) { Enter(answer); Run("wait 1.2"); }
		Run("wait 1");
		string screen = Run("screen");
		Assert.Contains("Win Message(Clone)/t_time: 00:", screen);
		// The second argument of SaveCurrentPuzzleData in the seeding above is this same bit set;
		// a full win saves 255.
		Assert.Equal(255, Saved(1).answers);
		Assert.Equal((int)StageInfo.STAGE_STATE.COMPLETED, Saved(1).state);

		Run("touch", "wait 1");
		Assert.Equal("_groupWin", Player.sceneName);
		// The doubled backslash matches a literal backslash-n in the screen text, not a line
		// break.
		Assert.Contains("t_groupName: Group I\\n Completed!", Run("screen"));
		Run("wait 4", "touch", "wait 1");
		Assert.Equal("_menu", Player.sceneName);
		Assert.Contains("Group I/t_progress: PERFECT", Run("screen"));

		// a won stage opens on the replay billboard; replay starts it again
		Run("wait 2", "tap Group I", "wait 1", "tap Stage 2", "wait 3");
		Assert.NotNull(GameObject.Find("Replay Billboard(Clone)"));
		Run("tap b_replay", "wait 1");
		Assert.Null(GameObject.Find("Replay Billboard(Clone)"));
		Assert.Equal(Answers(0, 1)[0].Length + "  Letters", Answer(0).text);
		Run("tap b_quit", "wait 0.5", "tap b_left", "wait 1", "tap Stage 3", "wait 3", "tap b_leave", "wait 1");
		Assert.Equal("_menu", Player.sceneName);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void AWonStageShowsTheWinOnItsButton()
	{
		OpenStage(0);
		foreach (string answer in Answers(0, 0)) { Enter(answer); Run("wait 1.2"); }
		Run("wait 1", "touch", "wait 1");
		Assert.Equal("_menu", Player.sceneName);
		StageButtonBehavior first = GameObject.Find("Stage 1").GetComponent<StageButtonBehavior>();
		// Back on the stage list, the first stage's button shows its win image and sets its
		// animator's win flag.
		Assert.True(first.progress_win.enabled);
		Assert.True(first.animator.GetBool("win"));
	}

	[Fact]
	public void HelpAndTheWelcomeDialog()
	{
		// firstGame skips the visited flag, so the welcome dialog appears; Stage 2 later opens
		// without it, so dismissing it once is enough.
		OpenStage(0, true);
		Run("wait 1");
		Assert.True(Welcome());
		Run("tap b_left", "wait 1");

		Run("tap b_help", "wait 0.5");
		Assert.NotNull(GameObject.Find("How To Play(Clone)"));
		Assert.NotNull(GameObject.Find("Rules BG"));
		Run("key escape", "wait 1");
		Assert.Null(GameObject.Find("How To Play(Clone)"));
		Assert.Null(GameObject.Find("Rules BG"));
		Assert.Equal("_game", Player.sceneName);

		Run("tap b_quit", "wait 0.5", "tap b_left", "wait 1", "tap Stage 2", "wait 3");
		Assert.False(Welcome());
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TheStageStateFollowsHintsAndAnswerBits()
	{
		SaveWithWins(0);
		StageInfo stageInfo = new GameObject("LoadStageInfo").AddComponent<StageInfo>();
		stageInfo.setCurrentGroup(0);
		stageInfo.setCurrentStage(4);
		stageInfo.SaveCurrentPuzzleData(0, 0, 12f);
		// Only 255 completes the stage: no hints and no bits stay NEW, a first argument of 1 gives
		// IN_PROGRESS, 254 (every bit but bit 0) stays IN_PROGRESS, and 255 completes and counts
		// one win.
		Assert.Equal((int)StageInfo.STAGE_STATE.NEW, Saved(4).state);
		stageInfo.SaveCurrentPuzzleData(1, 0, 12f);
		Assert.Equal((int)StageInfo.STAGE_STATE.IN_PROGRESS, Saved(4).state);
		stageInfo.SaveCurrentPuzzleData(0, 254, 12f);
		Assert.Equal((int)StageInfo.STAGE_STATE.IN_PROGRESS, Saved(4).state);
		stageInfo.SaveCurrentPuzzleData(0, 255, 12f);
		Assert.Equal((int)StageInfo.STAGE_STATE.COMPLETED, Saved(4).state);
		Assert.Equal(1, stageInfo.getNumberOfGamesWon());
	}

	[Fact]
	public void ABoughtHintRaisesTheHintLimit()
	{
		StartGame();
		Info.SetGameVisited(true);
		Info.SavePurchase(0);
		Run("tap b_start", "wait 1", "tap Group I", "wait 1", "tap Stage 1", "wait 3");
		// Purchase 0 raises the stage's hints to 3, one more than the 2 other tests start with.
		Assert.Equal("3", Find<Text>("t_hintCount").text);
		Assert.Equal(3, Find<QuestionViewController>("GameController").GetHintCountRemaining());
	}
}
