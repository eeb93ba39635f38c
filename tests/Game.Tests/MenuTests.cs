/*
 * Tests the start from splash to main menu and the menu's panels and prompts, using typed
 * commands, the "move_in" animator flag that MovedIn reads for a panel, and the count of stage
 * buttons. StageInfo on LoadStageInfo sets up wins with SaveCurrentPuzzleData and opens a menu
 * screen with switchScene. In these tests its second argument gives stage select for 0, group
 * select for 1, the editor list for 3, and for 2 the screen where the rate and unlock dialogs
 * appear. Player.Reset before StartGame begins a new session that reloads the save, and that is
 * how the tests check what is kept.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	static bool MovedIn(string panel) { return Find<Animator>(panel).GetBool("move_in"); }
	static int StageButtons() { return Object.FindObjectsOfType<StageButtonBehavior>().Length; }

	[Fact]
	public void TheSplashOpensTheMainMenuWithTheVersion()
	{
		Host.Start();
		Assert.Equal("_splash", Player.sceneName);
		Assert.NotNull(GameObject.Find("LoadStageInfo").GetComponent<RateMe>());
		// The splash is still up after 4.4 seconds and gone by 4.6.
		Run("wait 4.4");
		Assert.Equal("_splash", Player.sceneName);
		Run("wait 0.2");

		Assert.Equal("_menu", Player.sceneName);
		// By the time the menu shows, all three data files have been written.
		foreach (string file in new[] { "playerData.dat", "dailyPuzzleData.dat", "downloadPuzzleData.dat" })
			Assert.True(File.Exists(Path.Combine(dataPath, file)), file);
		Assert.Contains("Canvas/Panel_Main Menu/t_version: Version 2.0.1f", Run("screen"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void StartGroupStagesAndBackAgainKeepingTheScrollPosition()
	{
		StartGame();
		Run("tap b_start", "wait 1");
		Assert.True(MovedIn("Panel_Group Select"));
		Assert.Contains("Content/Group I/Text: Group I", Run("screen"));

		// The scroll position is set directly so that the return from stage select can be checked
		// against it.
		Find<ScrollRect>("Scroll View - Groups").verticalNormalizedPosition = 0.4f;
		Run("tap Group I", "wait 1");
		Assert.True(MovedIn("Panel_Stage Select"));
		// Group I's stage select holds one button per stage of Stages.Group_01.
		Assert.Equal(Stages.Group_01.Length, StageButtons());
		Assert.Contains("Content/Stage 3/t_number: 3", Run("screen"));
		// With no wins, stage 1 shows its new marker and not the win marker.
		Assert.False(GameObject.Find("Stage 1").GetComponent<StageButtonBehavior>().progress_win.enabled);
		Assert.True(GameObject.Find("Stage 1").GetComponent<StageButtonBehavior>().progress_new.enabled);

		Run("tap b_back - Stage", "wait 1");
		// Going back removes every stage button.
		Assert.Equal(0, StageButtons());
		Assert.True(MovedIn("Panel_Group Select"));
		Assert.Equal(0.4f, Find<ScrollRect>("Scroll View - Groups").verticalNormalizedPosition);

		// Escape on group select goes back to the main menu instead of quitting.
		Run("key escape", "wait 1");
		Assert.False(MovedIn("Panel_Group Select"));
		Assert.True(MovedIn("Panel_Main Menu"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ASceneSwitchOpensTheMenuOnTheScreenItAsksFor()
	{
		SaveWithWins(1);
		StartGame();
		Info.setCurrentGroup(0);
		Info.setCurrentStage(0);
		Info.switchScene(1, 0);
		Run("wait 1");
		Assert.True(MovedIn("Panel_Stage Select"));
		Assert.Equal(Stages.Group_01.Length, StageButtons());
		// The one saved win shows on stage 1.
		Assert.True(GameObject.Find("Stage 1").GetComponent<StageButtonBehavior>().progress_win.enabled);

		Info.switchScene(1, 1);
		Run("wait 1");
		Assert.True(MovedIn("Panel_Group Select"));
		Assert.Equal(0, StageButtons());
		// Group select shows progress as wins over the group's stage count.
		Assert.Contains("Group I/t_progress: 1 / " + Stages.Group_01.Length, Run("screen"));

		Info.switchScene(1, 3);
		Run("wait 1");
		// Screen 3 shows the editor list in place of the group list.
		Assert.True(GameObject.FindGameObjectWithTag("EditorSelect").activeInHierarchy);
		Assert.Null(GameObject.Find("Scroll View - Groups"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void EscapeOnTheMainMenuSavesAndQuits()
	{
		StartGame();
		// Deleting the save first shows that escape writes it again.
		File.Delete(Path.Combine(dataPath, "playerData.dat"));
		Run("key escape");
		Assert.True(Player.quit);
		Assert.True(File.Exists(Path.Combine(dataPath, "playerData.dat")));
	}

	[Fact]
	public void TheRateMePromptAsksAtSixWinsAndKeepsTheAnswer()
	{
		SaveWithWins(6);
		StartGame();
		Info.switchScene(1, 2);
		Run("wait 2");
		Assert.NotNull(GameObject.Find("Dialog Box - Rate Game"));
		Run("tap b_mid", "wait 1");
		Assert.Null(GameObject.Find("Dialog Box - Rate Game"));

		// asked at 6 wins: not again until more are won
		Player.Reset();
		StartGame();
		Info.switchScene(1, 2);
		Run("wait 2");
		Assert.Null(GameObject.Find("Dialog Box - Rate Game"));

		// "Never" is kept too
		Info.setCurrentGroup(0);
		// Stages 7 to 21 are won, 15 more wins, and after them the prompt comes back.
		for (int i = 6; i < 21; i++) { Info.setCurrentStage(i); Info.SaveCurrentPuzzleData(0, 255, 30f); }
		Info.switchScene(1, 2);
		Run("wait 2");
		Assert.NotNull(GameObject.Find("Dialog Box - Rate Game"));
		Run("tap b_bot", "wait 1");
		Player.Reset();
		StartGame();
		Info.switchScene(1, 2);
		Run("wait 2");
		Assert.Null(GameObject.Find("Dialog Box - Rate Game"));

		// "Rate Game" opens the review page and is kept: no asking in later sessions
		Player.Reset();
		// The save is deleted and rebuilt with six wins so that the prompt is asked anew.
		File.Delete(Path.Combine(dataPath, "playerData.dat"));
		SaveWithWins(6);
		StartGame();
		Info.switchScene(1, 2);
		Run("wait 2", "tap b_top", "wait 1");
		// Opening the review page shows only as a printed line in the log.
		Assert.Contains("EtceteraAndroid.openReviewPageInPlayStore", log.ToString());
		Info.setCurrentGroup(0);
		// After the same 15 more wins that brought the prompt back before, it now stays away.
		for (int i = 6; i < 21; i++) { Info.setCurrentStage(i); Info.SaveCurrentPuzzleData(0, 255, 30f); }
		Player.Reset();
		StartGame();
		Info.switchScene(1, 2);
		Run("wait 2");
		Assert.Null(GameObject.Find("Dialog Box - Rate Game"));
	}

	[Fact]
	public void ThreeWinsUnlockTheEditorOnce()
	{
		SaveWithWins(2);
		StartGame();
		Assert.False(Info.isEditorUnlocked());
		Info.setCurrentGroup(0);
		Info.setCurrentStage(2);
		// The third win is saved while the game runs, so the unlock dialog appears on the next
		// menu screen.
		Info.SaveCurrentPuzzleData(0, 255, 30f);
		Info.switchScene(1, 2);
		Run("wait 2");
		Assert.NotNull(GameObject.Find("Dialog Box - Editor Unlocked"));
		Assert.False(Find<EditButtonBehavior>("b_edit").img_editButton_locked.enabled);
		Run("tap b_left", "wait 1");
		Assert.Null(GameObject.Find("Dialog Box - Editor Unlocked"));

		Player.Reset();
		StartGame();
		Run("wait 2");
		// In the next session the editor stays unlocked and the dialog is not shown again.
		Assert.True(Info.isEditorUnlocked());
		Assert.Null(GameObject.Find("Dialog Box - Editor Unlocked"));
		Assert.False(Find<EditButtonBehavior>("b_edit").img_editButton_locked.enabled);
	}

	[Fact]
	public void TheAttentionNudgeFiresOnlyAtFifteenWinsAndUp()
	{
		SaveWithWins(12);
		StartGame();
		Run("wait 2");
		// At 12 wins none of the three buttons' animators has the attention flag.
		Assert.DoesNotContain(new[] { "b_rate", "b_share", "b_facebook" }, n => Find<Animator>(n).GetBool("attention"));

		Info.setCurrentGroup(0);
		// Stages 13 to 15 are won, making 15 wins for the next session.
		for (int i = 12; i < 15; i++) { Info.setCurrentStage(i); Info.SaveCurrentPuzzleData(0, 255, 30f); }
		Player.Reset();
		StartGame();
		Run("wait 2");
		Assert.Contains(new[] { "b_rate", "b_share", "b_facebook" }, n => Find<Animator>(n).GetBool("attention"));
	}
}
