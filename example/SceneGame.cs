// _game: a puzzle's clues, the answer box, the letter bank's capsules, the toolbar, and the win and
// replay screens it spawns. _groupWin: a group's completion.
using UnityEngine;
using UnityEngine.UI;

public static partial class Layout
{
	/// <summary>
	/// Each call pairs a name with a builder, and Prefab(name) elsewhere in this partial class
	/// fetches it by that name. So the strings here must match the ones passed to Prefab, such as
	/// "Capsule" in CapsulePrefab's use by the letter bank.
	/// </summary>
	static void RegisterGamePrefabs()
	{
		Player.RegisterPrefab("Capsule", CapsulePrefab);
		Player.RegisterPrefab("Capsule Delete", CapsuleDeletePrefab);
		// The disabled capsule is only an Image, with no Button, no behaviour and no listener,
		// unlike the two capsule kinds above.
		Player.RegisterPrefab("Capsule Disabled", () => { GameObject g = Make("Capsule Disabled"); g.AddComponent<Image>(); return g; });
		// Worked lifetimes through Timed: a capsule effect lasts 0.5 s, a ring effect 1 s and the
		// win confetti 3 s.
		Player.RegisterPrefab("Capsule Effect", () => Timed(Make("Capsule Effect"), 0.5f));
		Player.RegisterPrefab("Ring Effect", () => Timed(Make("Ring Effect"), 1f));
		Player.RegisterPrefab("Dialog Box Hints", DialogBoxHintsPrefab);
		Player.RegisterPrefab("Puzzle Intro", PuzzleIntroPrefab);
		Player.RegisterPrefab("Win Confetti", () => Timed(Make("Win Confetti"), 3f));
		Player.RegisterPrefab("Win Message", WinMessagePrefab);
		Player.RegisterPrefab("Replay Billboard", ReplayBillboardPrefab);
		Player.RegisterPrefab("LetterSplash_Win", LetterSplashWinPrefab);
		// The SplashLetter_win's letter field points at the TextMesh added to the same object.
		Player.RegisterPrefab("Splash Letter Win", () => { GameObject g = Make("Splash Letter Win"); g.AddComponent<SplashLetter_win>().letter = g.AddComponent<TextMesh>(); return g; });
		Player.RegisterPrefab("Rules BG", () => { GameObject g = Make("Rules BG"); g.AddComponent<Image>(); return g; });
		Player.RegisterPrefab("Game Help", () => GameHelpPrefab(false));
	}

	// an effect that removes itself after a while
	static GameObject Timed(GameObject g, float seconds)
	{
		// The Destroy component is configured before the object is returned, so every copy made
		// from this builder carries the same delay.
		Destroy destroy = g.AddComponent<Destroy>();
		destroy.destroyWithTime = true;
		destroy.timerDelay = seconds;
		return g;
	}

	/// <summary>
	/// Builds the _game scene. The controller's components are created first so that each later
	/// section can wire its views, prefabs and sounds into the QuestionViewController,
	/// LetterBankController and ButtonQuitGame that already exist.
	/// </summary>
	static void Game()
	{
		MainCamera();
		GameObject canvas = Canvas();
		Make<BackgroundGradient>("Canvas - background").gradientMaterial = new Material();
		// A second canvas, separate from the main one; only the letter bank is parented to it.
		GameObject letters = Canvas("Canvas - letters");

		// The third argument is passed in the same way as for "Answer Box" and "Letter Bank".
		GameObject controller = Make("GameController", null, "GameController");
		ReadFile readFile = controller.AddComponent<ReadFile>();
		readFile.gameObject_PuzzleIntro = Prefab("Puzzle Intro");
		QuestionViewController questions = controller.AddComponent<QuestionViewController>();
		LetterBankController letterBank = controller.AddComponent<LetterBankController>();
		AdMob adMob = Make<AdMob>("AdMob");
		// Adds the 1080 x 1920 canvas that the win preview is built under.
		WinPreviewCanvas();

		// the clues: number, clue, answer (or "N  Letters") and hint of each
		GameObject questionsView = Make("Panel - Questions", canvas);
		questions.gameObject_QuestionsView = questionsView;
		// The four arrays are parallel: index i holds the number, clue, answer and hint of row
		// "Clue i+1". Changing the clue count means changing these sizes and the loop bound
		// together.
		questions.Numerics = new GameObject[8];
		questions.Questions = new GameObject[8];
		questions.Answers = new GameObject[8];
		questions.Hint = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			GameObject row = Make("Clue " + (i + 1), questionsView);
			// Numbers are 1-based, so index 0 shows "1" and index 7 shows "8".
			questions.Numerics[i] = Label("Number", row, (i + 1).ToString()).gameObject;
			questions.Questions[i] = Label("Question", row).gameObject;
			questions.Answers[i] = Label("Answer", row).gameObject;
			// Of each row's labels, only the answer label gets an Animator.
			questions.Answers[i].AddComponent<Animator>();
			questions.Hint[i] = Label("Hint", row).gameObject;
		}
		questions.winConffetti = Prefab("Win Confetti");
		questions.winMessage = Prefab("Win Message");
		questions.replayBillboard = Prefab("Replay Billboard");
		// The correct-answer and hint sounds each get their own AudioSource on the controller.
		questions.au_correctAnswer = controller.AddComponent<AudioSource>();
		questions.au_showHints = controller.AddComponent<AudioSource>();
		questions.gameObject_screenFade = Prefab("Screen Fade");
		questions.part_correctAnswer = Prefab("Particles");
		questions.gameObject_GameHelp = Prefab("Game Help");

		// the answer box
		AnswerBoxController answerBox = Make<AnswerBoxController>("Answer Box", canvas, "AnswerBox");
		answerBox.gameObject_answerField = Label("t_answer", answerBox.gameObject).gameObject;
		answerBox.gameObject_letterCount = Label("t_letterCount", answerBox.gameObject).gameObject;
		// The clear button calls DeleteAnswer on the answer box directly, not through the toolbar
		// script.
		Button clear = Btn("b_clear", answerBox.gameObject, null, answerBox.DeleteAnswer);
		answerBox.gameObject_clearAnswer = clear.gameObject;
		answerBox.clearButton = clear.gameObject.AddComponent<Animator>();
		answerBox.gameObject_TypeAnswer = Label("Type Answer", answerBox.gameObject, "Type your answer").gameObject;
		// This is the link from the questions to the answer box; the answer box does not get a
		// reference back.
		questions.answerBoxController = answerBox;

		// the letter bank, its capsules are made by LetterBankController
		GameObject bank = Make("Letter Bank", letters, "LetterBank");
		((RectTransform)bank.transform).sizeDelta = new Vector2(1000, 420);
		// LetterBankController gets the bank, its Animator and the three capsule builders, and
		// makes the capsules under the bank from them.
		letterBank.gameObject_LetterBank = bank;
		letterBank.animator_LetterBank = bank.AddComponent<Animator>();
		letterBank.gameObject_capsule = Prefab("Capsule");
		letterBank.gameObject_capsule_delete = Prefab("Capsule Delete");
		letterBank.gameObject_capsule_disabled = Prefab("Capsule Disabled");

		// the toolbar
		GameObject toolbar = Make("Panel - toolbar", canvas);
		// A single ButtonQuitGame serves the toolbar. Its buttons pass ids 0 quit, 1 reset, 2 hint
		// and 3 swap to buttonPressedAction, so those ids must stay in step with that method.
		ButtonQuitGame quit = toolbar.AddComponent<ButtonQuitGame>();
		letterBank.gameObject_toolbar = toolbar;
		letterBank.animator_Toolbar = toolbar.AddComponent<Animator>();
		questions.gameObject_toolBar = toolbar;
		quit.questionViewScript = questions;
		quit.letterBankViewScript = letterBank;
		quit.answerBoxViewScript = answerBox;
		quit.buttonQuit = Btn("b_quit", toolbar, null, () => quit.buttonPressedAction(0));
		quit.buttonReset = Btn("b_reset", toolbar, null, () => quit.buttonPressedAction(1));
		quit.buttonHint = Btn("b_hint", toolbar, null, () => quit.buttonPressedAction(2));
		quit.buttonHint.gameObject.AddComponent<Animator>();
		// Swap does two things in order: it reports id 3 to the toolbar script, then shuffles the
		// letter bank itself, passing false.
		quit.buttonSwap = Btn("b_swap", toolbar, null, () => { quit.buttonPressedAction(3); letterBank.ShuffleLetterBank(false); });
		// Help goes to its own Game_Help rather than ButtonQuitGame. Both end up with the same
		// how-to-play prefab (see below).
		Game_Help help = Make<Game_Help>("Game Help", toolbar);
		quit.buttonHelp = Btn("b_help", toolbar, null, help.buttonPressedAction);
		// The hint count label and the two images that follow are children of the hint button, so
		// they move with it.
		quit.t_hintCount = Label("t_hintCount", quit.buttonHint.gameObject);
		quit.img_hintAdd = Make<Image>("img_hintAdd", quit.buttonHint.gameObject);
		quit.img_unlimited = Make<Image>("img_unlimited", quit.buttonHint.gameObject);
		quit.hintAnimator = quit.t_hintCount.gameObject.AddComponent<Animator>();
		quit.sprite_EditIcon = new Sprite();
		quit.au_dialogBox = toolbar.AddComponent<AudioSource>();
		quit.adMobScript = adMob;
		// "How To Play" is registered by RegisterOptionsPrefabs in SceneOptions.cs, not by
		// RegisterGamePrefabs.
		quit.gameObject_howToPlay = Prefab("How To Play");
		help.gameObject_howToPlay = quit.gameObject_howToPlay;
		quit.gameObject_background = Prefab("Rules BG");
		quit.img_button_home = new Sprite();
		quit.img_button_reset = new Sprite();
		quit.img_button_edit = new Sprite();
		quit.img_button_cancel = new Sprite();
		quit.img_button_solve = new Sprite();
		quit.gameObject_RingEffect = Prefab("Ring Effect");
		// The ring effect is placed at the hint button.
		quit.gameObject_RingEffectLocation = quit.buttonHint.gameObject;
		quit.audio_RingEffect = toolbar.AddComponent<AudioSource>();

		// A standalone HintAlert, given the toolbar and the hint button, is shared by both the
		// questions and the answer box.
		HintAlert hintAlert = Make<HintAlert>("HintAlert");
		hintAlert.gameObject_toolbar = toolbar;
		hintAlert.gameObject_hintButton = quit.buttonHint.gameObject;
		questions.hintAlert = hintAlert;
		answerBox.hintAlert = hintAlert;
	}

	static GameObject CapsulePrefab()
	{
		// A 180 x 120 button. Its click runs buttonPressedAction, registered only after the
		// behaviour has been added.
		Button b = Btn("Capsule", null, null);
		GameObject g = b.gameObject;
		((RectTransform)g.transform).sizeDelta = new Vector2(180, 120);
		CapsuleButtonBehavior capsule = g.AddComponent<CapsuleButtonBehavior>();
		g.AddComponent<Animator>();
		capsule.gameObject_Letter_String = Label("t_letter", g);
		capsule.gameObject_LetterCount = Label("t_count", g).gameObject;
		capsule.gameObject_CapsuleEffect = Prefab("Capsule Effect");
		// The press effect is spawned at the capsule itself.
		capsule.gameObject_CapsuleEffectLocation = g;
		capsule.audio_Pressed = g.AddComponent<AudioSource>();
		b.onClick.AddListener(capsule.buttonPressedAction);
		return g;
	}

	static GameObject CapsuleDeletePrefab()
	{
		Button b = Btn("Capsule Delete", null, null);
		GameObject g = b.gameObject;
		// Only the delete capsule is tagged; the plain capsule is not.
		g.tag = "CapsuleDelete";
		CapsuleDeleteButtonBehavior delete = g.AddComponent<CapsuleDeleteButtonBehavior>();
		g.AddComponent<Animator>();
		delete.audio_Delete = g.AddComponent<AudioSource>();
		b.onClick.AddListener(delete.buttonPressedAction);
		return g;
	}

	static GameObject DialogBoxHintsPrefab()
	{
		// Relies on DialogBox3 having put a DialogBoxThreeScript on the root. Otherwise
		// GetComponent yields null and the db.button_t access below throws.
		GameObject root = DialogBox3();
		root.name = "Dialog Box Hints";
		DialogBoxHints hints = root.AddComponent<DialogBoxHints>();
		DialogBoxThreeScript db = root.GetComponent<DialogBoxThreeScript>();
		// The three item images start inactive: two under button_t and one under button_m.
		hints.hint_videoClip = Inactive(Make("img_video", db.button_t.gameObject)).AddComponent<Image>();
		hints.hint_addItem = Inactive(Make("img_addItem", db.button_t.gameObject)).AddComponent<Image>();
		hints.revealAnswers_addItem = Inactive(Make("img_addItem", db.button_m.gameObject)).AddComponent<Image>();
		return root;
	}

	// the daily or downloaded puzzle's title card; its exit animation ends it
	static GameObject PuzzleIntroPrefab()
	{
		GameObject g = Make("Puzzle Intro");
		PuzzleIntro intro = g.AddComponent<PuzzleIntro>();
		// Unlike the replay billboard's, this exit handler is given a 0.5 delay argument.
		g.AddComponent<Animator>().On("exit", () => Object.Destroy(g), 0.5f);
		intro.t_title = Label("t_title", g);
		intro.t_author = Label("t_author", g);
		intro.t_date = Label("t_date", g);
		return g;
	}

	static GameObject WinMessagePrefab()
	{
		// Shares the "WinScreen" third argument with GroupWin's root.
		GameObject g = Make("Win Message", null, "WinScreen");
		WinMessageScript win = g.AddComponent<WinMessageScript>();
		win.winMessage = Label("t_message", g);
		win.winMessage_shadow = Label("t_message_shadow", g);
		// The daily label starts inactive. Inactive returns the GameObject, hence the GetComponent
		// to get back the Text.
		win.winMessage_daily = Inactive(Label("t_daily", g, "Daily Puzzle Complete!").gameObject).GetComponent<Text>();
		win.time = Label("t_time", g);
		win.author = Label("t_author", g);
		Button share = Btn("b_share", g, "Share");
		// This position (400, -700) matches the share button in GroupWin.
		share.transform.localPosition = new Vector3(400, -700, 0);
		ShareGame shareGame = share.gameObject.AddComponent<ShareGame>();
		// Only this share button sets stageVictory and gets the preview generator; GroupWin's
		// share button sets only miniButtonID.
		shareGame.stageVictory = true;
		shareGame.miniButtonID = 1;
		shareGame.gameObject_previewGenerator = Prefab("Panel - Preview Generator");
		share.onClick.AddListener(shareGame.Handle_MiniButton);
		win.gameObject_shareButton = share.gameObject;
		return g;
	}

	static GameObject ReplayBillboardPrefab()
	{
		GameObject g = Make("Replay Billboard");
		ReplayGame replay = g.AddComponent<ReplayGame>();
		replay.animator_Replay = g.AddComponent<Animator>();
		replay.animator_Replay.On("exit", () => Object.Destroy(g));
		// The title label is not stored anywhere; it is fixed text.
		Label("t_title", g, "Puzzle Solved!");
		replay.author = Label("t_author", g);
		// Replay passes 0 and Quit passes 1 to ReplayGame.buttonPressedAction.
		Btn("b_replay", g, "Replay", () => replay.buttonPressedAction(0));
		Btn("b_leave", g, "Quit", () => replay.buttonPressedAction(1));
		return g;
	}

	static GameObject LetterSplashWinPrefab()
	{
		GameObject g = Make("LetterSplash_Win");
		// The effect gets the "Splash Letter Win" builder registered in RegisterGamePrefabs, which
		// carries a SplashLetter_win and a TextMesh.
		g.AddComponent<SplashLetterEffect_win>().splashLetter = Prefab("Splash Letter Win");
		return g;
	}

	/// <summary>
	/// Builds the _groupWin scene: the background, the group-name label, a share button, and one
	/// letter splash spawned at once.
	/// </summary>
	static void GroupWin()
	{
		MainCamera();
		GameObject canvas = Canvas();
		Make<BackgroundGradient>("Canvas - background").gradientMaterial = new Material();
		WinGroupCelebrations win = Make<WinGroupCelebrations>("Group Win", canvas, "WinScreen");
		win.t_groupName = Label("t_groupName", win.gameObject);
		win.gameObject_screenFade = Prefab("Screen Fade");
		Button share = Btn("b_share", win.gameObject, "Share");
		share.transform.localPosition = new Vector3(400, -700, 0);
		ShareGame shareGame = share.gameObject.AddComponent<ShareGame>();
		shareGame.miniButtonID = 1;
		share.onClick.AddListener(shareGame.Handle_MiniButton);
		win.gameObject_shareButton = share.gameObject;
		Instantiate("LetterSplash_Win");
	}

	static void Instantiate(string prefab)
	{
		// Clones whatever Prefab returns for the name into the scene.
		Object.Instantiate(Prefab(prefab));
	}
}
