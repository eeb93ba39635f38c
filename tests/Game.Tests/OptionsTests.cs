/*
 * Drives the options screen through scripted taps and key presses, then checks the scene, the
 * components and the saved settings that result. Each test starts the game, reaches the options
 * scene through OpenOptions, and ends by expecting Player.errors to be empty. Tests that check
 * persistence call Player.Reset and StartGame again. They then assert that sound, colour theme or
 * progress state is still there after that second start.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionsTests : GameTest
{
	/// <summary>
	/// Every test reaches options through this helper, so a tap on b_options that fails stops the
	/// test here with a scene-name mismatch rather than later on a missing object.
	/// </summary>
	void OpenOptions() { Run("tap b_options", "wait 1"); Assert.Equal("_options", Player.sceneName); }

	[Fact]
	public void BackAndEscapeReturnToTheMainMenuAndEscapeClosesHowToPlay()
	{
		StartGame();
		OpenOptions();
		Run("tap b_back - Options", "wait 1");
		Assert.Equal("_menu", Player.sceneName);
		Assert.True(Find<Animator>("Panel_Main Menu").GetBool("move_in"));

		OpenOptions();
		Run("tap b_howToPlay", "wait 1");
		Assert.NotNull(GameObject.Find("How To Play(Clone)"));
		// The first Escape is expected to close only the How To Play overlay and stay in options;
		// the second Escape then leaves options for the menu.
		Run("key escape", "wait 1");
		Assert.Null(GameObject.Find("How To Play(Clone)"));
		Assert.Equal("_options", Player.sceneName);
		Run("key escape", "wait 1");
		Assert.Equal("_menu", Player.sceneName);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void SoundOffIsSavedAndAppliedAtTheNextStart()
	{
		StartGame();
		OpenOptions();
		Run("tap b_sound", "wait 0.5");
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Find<AudioSettings>("Panel_Options").audio_off.enabled);

		// After the reset and a fresh start, volume is expected to be 0 before options is even
		// opened, so the off setting must be restored from saved data rather than from the options
		// panel.
		Player.Reset();
		StartGame();
		Assert.Equal(0f, AudioListener.volume);
		OpenOptions();
		Assert.False(Find<AudioSettings>("Panel_Options").audio_on.enabled);
		Run("tap b_sound", "wait 0.5");
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(Find<AudioSettings>("Panel_Options").audio_on.enabled);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void AColourThemePaintsTheBackgroundAndButtonsAndIsKept()
	{
		// Theme 3's button colour as the test expects it, with the channels given as bytes over
		// 255; it must tint both back buttons now and the edit button after a restart.
		Color green = new Color(115f / 255f, 123f / 255f, 24f / 255f);
		StartGame();
		OpenOptions();
		Run("tap b_colors", "wait 0.5", "tap b_color_3", "wait 0.5");
		Assert.Equal(ColorTheme.GetGradientColor_bottom(3), Find<BackgroundGradient>("Canvas - background").gradientMaterial.GetColor("_Color2"));
		Assert.Equal(green, Find<Image>("b_back - Options").color);
		Assert.Equal(green, Find<Image>("b_back - Colors").color);

		Player.Reset();
		StartGame();
		Assert.Equal(ColorTheme.GetGradientColor_top(3), Find<BackgroundGradient>("Canvas - background").gradientMaterial.GetColor("_Color"));
		Assert.Equal(green, Find<Image>("b_edit").color);
		Assert.Empty(Player.errors);

		// in Spanish the colour names, which its table lacks, are shown in English
		Player.Reset();
		// Host.Start is followed by SetLanguage before the five-second wait, so the options scene
		// opens with Spanish already selected.
		Host.Start();
		GameStrings.SetLanguage((int)GameStrings.GAME_IDIOM.GAME_IDIOM_SPANISH);
		Run("wait 5");
		OpenOptions();
		Run("tap b_colors", "wait 0.5");
		Assert.Contains("Panel_Colors/b_color_3/Text: Green", Run("screen"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ResetClearsProgressButKeepsPurchasesAndTheEditor()
	{
		SaveWithWins(3);
		StartGame();
		// The purchase is recorded after the game starts; after the reset, the wins from
		// SaveWithWins(3) must be gone while the editor unlock and unlimited hints remain.
		Info.SavePurchase(1);
		OpenOptions();
		Run("tap b_reset", "wait 0.5", "tap b_left", "wait 0.5");
		Assert.Contains("t_title: New Game", Run("screen"));

		Player.Reset();
		StartGame();
		Assert.Equal(0, Info.GetNumberOfWinsInGroup(0));
		Assert.True(Info.isEditorUnlocked());
		Assert.True(Info.isUnlimitedHintsSet());
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void FeedbackWritesAnEmailWithVersionAndDevice()
	{
		StartGame();
		OpenOptions();
		Run("tap b_feedback", "wait 0.5");
		// The composer call is read from the log and matched as substrings, so only the start of
		// the recipient and the version, device and OS lines are pinned.
		Assert.Contains("showEmailComposer: to feedback@", log.ToString());
		Assert.Contains(": Version 2.0.1\nDevice: Stand-in Device\nOS: Android OS (stand-in)\n", log.ToString());
		Assert.Empty(Player.errors);
	}
}
