// _options: the options panel (OptionsController, OptionsBehavior, AudioSettings, ShareGame) with its
// buttons, the colour panel (OptionsColorBehavior) and the how-to-play prefab.
using UnityEngine;
using UnityEngine.UI;

public static partial class Layout
{
	/// <summary>
	/// Registered here, but _game's toolbar also asks for "How To Play".
	/// </summary>
	static void RegisterOptionsPrefabs()
	{
		Player.RegisterPrefab("How To Play", HowToPlayPrefab);
	}

	/// <summary>
	/// Builds the _options scene: the options panel with its buttons, then the colour panel, which
	/// shares the options panel's Animator and controller.
	/// </summary>
	static void Options()
	{
		MainCamera();
		GameObject canvas = Canvas();
		Make<BackgroundGradient>("Canvas - background").gradientMaterial = new Material();

		GameObject panel = Make("Panel_Options", canvas);
		// This one Animator is used three ways: as OptionsController.animator, as
		// OptionsBehavior.panel_options and as OptionsColorBehavior.anim_options.
		Animator panelAnimator = panel.AddComponent<Animator>();
		OptionsController controller = panel.AddComponent<OptionsController>();
		OptionsBehavior options = panel.AddComponent<OptionsBehavior>();
		AudioSettings audio = panel.AddComponent<AudioSettings>();
		panel.AddComponent<ShareGame>();
		controller.animator = panelAnimator;
		controller.gameObject_screenFade = Prefab("Screen Fade");
		options.gameObject_screenFade = Prefab("Screen Fade");
		options.gameObject_howToPlay = Prefab("How To Play");
		options.panel_options = panelAnimator;
		options.optControllerScript = controller;
		options.img_button_ok = new Sprite();
		options.img_button_resetGame = new Sprite();
		options.img_button_cancel = new Sprite();

		// the option buttons, each passing its OptionsBehavior.OPTIONS id
		string[] names = { "b_addHints", "b_morePuzzles", "b_sound", "b_rate", "b_share", "b_feedback", "b_like", "b_reset", "b_howToPlay", "b_colors" };
		string[] labels = { "Add Hints", "More Puzzles", "Sound Effects", "Rate Game", "Share Game", "Send Feedback", "Like", "Reset Game", "How to Play", "Change Colors" };
		GameObject sound = null;
		for (int i = 0; i < names.Length; i++) {
			// The copy is needed because C# for-loops share one variable across iterations.
			// Capturing i directly would make all ten lambdas pass 10.
			int id = i;
			GameObject b = Btn(names[i], panel, labels[i], () => options.buttonPressedAction(id)).gameObject;
			// Requires BUTTON_AUDIO to be one of the ids 0 to 9. Otherwise sound stays null and
			// the three lines below throw.
			if (id == (int)OptionsBehavior.OPTIONS.BUTTON_AUDIO) sound = b;
		}
		// The on and off images and the sound effect source all sit on the sound button.
		audio.audio_on = Make<Image>("img_on", sound);
		audio.audio_off = Make<Image>("img_off", sound);
		audio.au_soundEffect = sound.AddComponent<AudioSource>();

		// BackColored adds the AudioSource and Animator that the next two GetComponent calls pick
		// up.
		Button back = BackColored("b_back - Options", panel);
		controller.au_backButton = back.GetComponent<AudioSource>();
		controller.animator_backButton = back.GetComponent<Animator>();
		back.onClick.AddListener(controller.ExitOptionsScreen);

		// the colour panel: a button per theme, and its back button keeping the current one
		GameObject colors = Make("Panel_Colors", canvas);
		OptionsColorBehavior colorOptions = colors.AddComponent<OptionsColorBehavior>();
		// A chained assignment: the colour panel's single Animator is both
		// OptionsBehavior.panel_colors and OptionsColorBehavior.anim_colorOptions.
		options.panel_colors = colorOptions.anim_colorOptions = colors.AddComponent<Animator>();
		options.optColorControllerScript = colorOptions;
		colorOptions.optControllerScript = controller;
		colorOptions.anim_options = panelAnimator;
		Label("t_title", colors, "Select Color");
		// Seven themes. Temporary arrays are filled in the loop and then copied into the seven
		// color_ and name_ fields.
		Image[] images = new Image[7];
		Text[] texts = new Text[7];
		for (int i = 0; i < 7; i++) {
			// Same capture copy as above; the buttons pass ids 0 to 6.
			int id = i;
			Button b = Btn("b_color_" + i, colors, null, () => colorOptions.buttonPressedAction(id));
			// Takes the button's own Image as the theme swatch, so Btn must give each button an
			// Image.
			images[i] = b.GetComponent<Image>();
			texts[i] = Label("Text", b.gameObject);
		}
		colorOptions.color_0 = images[0]; colorOptions.color_1 = images[1]; colorOptions.color_2 = images[2]; colorOptions.color_3 = images[3];
		colorOptions.color_4 = images[4]; colorOptions.color_5 = images[5]; colorOptions.color_6 = images[6];
		colorOptions.name_0 = texts[0]; colorOptions.name_1 = texts[1]; colorOptions.name_2 = texts[2]; colorOptions.name_3 = texts[3];
		colorOptions.name_4 = texts[4]; colorOptions.name_5 = texts[5]; colorOptions.name_6 = texts[6];
		Button colorsBack = BackColored("b_back - Colors", colors);
		colorOptions.anim_backButton = colorsBack.GetComponent<Animator>();
		colorOptions.au_backButton = colorsBack.GetComponent<AudioSource>();
		// Back passes -1, outside the theme ids 0 to 6, through the same buttonPressedAction.
		colorsBack.onClick.AddListener(() => colorOptions.buttonPressedAction(-1));
		// The colour script holds both back buttons, including the options panel's own.
		colorOptions.button_back_1 = back.gameObject;
		colorOptions.button_back_2 = colorsBack.gameObject;
	}

	// a back button painted in the theme's colour
	static Button BackColored(string name, GameObject parent)
	{
		Button b = Btn(name, parent, "Back");
		// The Animator and AudioSource are added here because callers fetch them with GetComponent
		// rather than receiving them.
		b.gameObject.AddComponent<ColorChange>();
		b.gameObject.AddComponent<Animator>();
		b.gameObject.AddComponent<AudioSource>();
		return b;
	}

	// the rules screen: Escape closes it; its "exit" animation ends in RulesExit.KillRules
	static GameObject HowToPlayPrefab()
	{
		GameObject rules = Make("How To Play");
		rules.AddComponent<HowToPlay>().gameObject_screenFade = Prefab("Screen Fade");
		RulesExit exit = rules.AddComponent<RulesExit>();
		EscapeBackButton_Rules escape = rules.AddComponent<EscapeBackButton_Rules>();
		escape.animator_rules = rules.AddComponent<Animator>();
		// Invoke looks the method up by its name string, so renaming KillRules on RulesExit would
		// break this silently. The 0f delay calls it on the next Invoke pass.
		escape.animator_rules.On("exit", () => exit.Invoke("KillRules", 0f));
		escape.au_backButton = rules.AddComponent<AudioSource>();
		// The back button's Animator is a child object made only for animation; no Button is added
		// here.
		escape.animator_button = Make<Animator>("b_back - Rules", rules);
		Label("t_title", rules, "How to Play");
		return rules;
	}
}
