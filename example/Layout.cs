// The scenes and prefabs of the game, built in code as the Unity scene files would hold them: just
// the objects, names, tags, components, field links and button wiring that the scripts look up.
// Missing art is blank. Animation events are registered on the Animator parameters that start them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Layout
{
	// what selecting an InputField does besides its pointer-down handlers (the `type` command)
	public static readonly Dictionary<InputField, Action> onSelect = new Dictionary<InputField, Action>();

	public static void Register()
	{
		onSelect.Clear();
		Player.RegisterScene("_splash", Splash);
		Player.RegisterScene("_menu", Menu);
		Player.RegisterScene("_game", Game);
		Player.RegisterScene("_options", Options);
		Player.RegisterScene("_store", Store);
		Player.RegisterScene("_edit", Edit);
		Player.RegisterScene("_groupWin", GroupWin);

		Player.RegisterPrefab("Screen Fade", ScreenFade);
		Player.RegisterPrefab("Dialog Box", () => DialogBox("Dialog Box"));
		Player.RegisterPrefab("Dialog Box (3 Buttons)", DialogBox3);
		Player.RegisterPrefab("LetterSplash", LetterSplash);
		Player.RegisterPrefab("Splash Letter", SplashLetterPrefab);
		Player.RegisterPrefab("Particles", () => Make("Particles"));
		RegisterMenuPrefabs();
		RegisterGamePrefabs();
		RegisterOptionsPrefabs();
		RegisterStorePrefabs();
		RegisterEditPrefabs();
		RegisterSharePrefabs();
	}

	// ---- helpers: an object with its name, parent and tag; a component on a new object
	public static GameObject Make(string name, GameObject parent = null, string tag = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform, false);
		if (tag != null) g.tag = tag;
		return g;
	}

	public static T Make<T>(string name, GameObject parent = null, string tag = null) where T : Component
	{
		return Make(name, parent, tag).AddComponent<T>();
	}

	public static Text Label(string name, GameObject parent, string text = "")
	{
		Text t = Make<Text>(name, parent);
		t.text = text;
		return t;
	}

	// a button with its image, an optional label child "Text" and its click wiring
	public static Button Btn(string name, GameObject parent, string label = null, UnityAction onClick = null)
	{
		GameObject g = Make(name, parent);
		Image image = g.AddComponent<Image>();
		Button b = g.AddComponent<Button>();
		b.targetGraphic = image;
		if (label != null) Label("Text", g, label);
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	public static GameObject Inactive(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	static GameObject Canvas(string name = "Canvas")
	{
		GameObject canvas = Make(name);
		canvas.AddComponent<Canvas>();
		return canvas;
	}

	static void MainCamera()
	{
		Make<Camera>("Main Camera", null, "MainCamera");
	}

	static GameObject Prefab(string name)
	{
		return Player.Prefab(name);
	}

	// ---- _splash: the splash screen and the objects that live through every scene
	static void Splash()
	{
		MainCamera();
		GameObject stageInfo = Make("LoadStageInfo");
		stageInfo.AddComponent<StageInfo>().gameObject_screenFade = Prefab("Screen Fade");
		stageInfo.GetComponent<StageInfo>().currentScene = (int)StageInfo.SCENE_ID.SCREEN_MAIN_MENU; // the splash goes straight to the menu
		stageInfo.AddComponent<RateMe>();
		Make<Singleton>("Singleton");
		Make<ColorTheme>("ColorTheme");
		Make<GameStrings>("GameStrings");
		Make<GameSettings>("GameSettings");
		Make<iOS_OldVersionConversion>("iOS_OldVersionConversion");
		GameObject canvas = Canvas();
		Make<BackgroundGradient>("Canvas - background").gradientMaterial = new Material();
		Make<Image>("Splash Image", canvas);
		Make<SplashScreen>("SplashScreen");
	}

	// ---- common prefabs
	static GameObject ScreenFade()
	{
		GameObject fade = Make("Screen Fade");
		fade.AddComponent<Image>();
		fade.AddComponent<FadeBehavior>().animController = fade.AddComponent<Animator>();
		return fade;
	}

	// a dialog: title, message and its buttons; "exit" ends in DismissDialogBox, as its animation does
	static GameObject DialogBox(string name)
	{
		GameObject root = Make(name);
		DialogBoxScript db = root.AddComponent<DialogBoxScript>();
		db.animator = root.AddComponent<Animator>();
		db.animator.On("exit", true, db.DismissDialogBox);
		db.au_leftButton = root.AddComponent<AudioSource>();
		db.au_rightButton = root.AddComponent<AudioSource>();
		db.dialogTitle = Label("t_title", root);
		db.dialogMessage = Label("t_message", root);
		db.button_l = DialogButton("b_left", root, "", out db.animator_l, out db.img_l);
		db.button_r = DialogButton("b_right", root, "", out db.animator_r, out db.img_r);
		db.gameObject_rightButton = db.button_r.gameObject;
		return root;
	}

	// a dialog's button: its label, its image and the Animator its press plays
	static Button DialogButton(string name, GameObject parent, string label, out Animator pressed, out Image img)
	{
		Button b = Btn(name, parent, label);
		pressed = b.gameObject.AddComponent<Animator>();
		img = Make<Image>("img", b.gameObject);
		return b;
	}

	static GameObject DialogBox3()
	{
		GameObject root = Make("Dialog Box (3 Buttons)");
		DialogBoxThreeScript db = root.AddComponent<DialogBoxThreeScript>();
		db.animator = root.AddComponent<Animator>();
		db.animator.On("exit", true, db.DismissDialogBox);
		db.au_leftButton = root.AddComponent<AudioSource>();
		db.au_rightButton = root.AddComponent<AudioSource>();
		db.dialogTitle = Label("t_title", root);
		db.dialogMessage = Label("t_message", root);
		Image img;
		db.button_t = DialogButton("b_top", root, "", out db.animator_t, out img);
		db.button_m = DialogButton("b_mid", root, "", out db.animator_m, out img);
		db.gameObject_midButton = db.button_m.gameObject;
		db.button_b = DialogButton("b_bot", root, "", out db.animator_b, out img);
		db.gameObject_botButton = db.button_b.gameObject;
		return root;
	}

	// the drifting letters behind the menus
	static GameObject LetterSplash()
	{
		GameObject root = Make("LetterSplash");
		root.AddComponent<SplashLetterEffect>().splashLetter = Prefab("Splash Letter");
		return root;
	}

	static GameObject SplashLetterPrefab()
	{
		GameObject letter = Make("Splash Letter");
		letter.AddComponent<SplashLetter>().letter = letter.AddComponent<TextMesh>();
		return letter;
	}
}
