// Sharing: the share dialog (DialogBoxScriptShare, ShareChooseMethod with its method icons, and the
// twitter and facebook handlers the share scripts look up), the puzzle preview generator
// (PreviewGenerate, ShareChooseMethodPuzzle), _game's canvas that holds the preview, and ShareApp's
// button in the group list.
using UnityEngine;
using UnityEngine.UI;

public static partial class Layout
{
	static void RegisterSharePrefabs()
	{
		Player.RegisterPrefab("Dialog Box Share", DialogBoxSharePrefab);
		Player.RegisterPrefab("Panel - Preview Generator", PreviewGeneratorPrefab);
	}

	// _game: the canvas a win's preview is made under; PreviewGenerate measures the screenshot by it
	static void WinPreviewCanvas()
	{
		((RectTransform)Canvas("Canvas - Win Preview").transform).sizeDelta = new Vector2(1080, 1920);
	}

	// _menu: ShareApp's button at the end of the group list; its dialog goes four parents up
	static void ShareAppButton(GameObject groupContent)
	{
		Button b = Btn("b_shareApp", groupContent, "Add More Levels");
		ShareApp share = b.gameObject.AddComponent<ShareApp>();
		share.img_button_share = new Sprite();
		share.img_button_cancel = new Sprite();
		b.onClick.AddListener(() => share.buttonPressedAction(0));
	}

	// the dialog, whose left button turns it into the method icons; "exit" ends in DismissDialogBox
	static GameObject DialogBoxSharePrefab()
	{
		GameObject root = Make("Dialog Box Share");
		DialogBoxScriptShare db = root.AddComponent<DialogBoxScriptShare>();
		db.isForShareWindow = true;
		db.animator = root.AddComponent<Animator>();
		db.animator.On("exit", true, db.DismissDialogBox);
		db.au_leftButton = root.AddComponent<AudioSource>();
		db.au_rightButton = root.AddComponent<AudioSource>();
		db.dialogTitle = Label("t_title", root);
		db.dialogMessage = Label("t_message", root);
		GameObject buttons = Make("Dialog Buttons", root);
		db.button_l = DialogButton("b_left", buttons, "", out db.animator_l, out db.img_l);
		db.button_r = DialogButton("b_right", buttons, "", out db.animator_r, out db.img_r);
		db.gameObject_rightButton = db.button_r.gameObject;

		ShareChooseMethod method = root.AddComponent<ShareChooseMethod>();
		method.dialogButtons = buttons;
		method.shareButtons = Make("Share Buttons", root);
		method.b_facebook = ShareIcon("b_facebook", method.shareButtons);
		method.b_twitter = ShareIcon("b_twitter", method.shareButtons);
		method.b_sms = ShareIcon("b_sms", method.shareButtons);
		method.b_others = ShareIcon("b_others", method.shareButtons);
		method.au_leftButton = db.au_leftButton;
		method.img_promo = new Sprite();
		Make<ShareTwitter>("twitterHandler", root);
		GameObject facebook = Make("facebookHandler", root);
		facebook.AddComponent<ShareFacebook>();
		facebook.AddComponent<FB_Manager>();
		facebook.AddComponent<FB_Listener>();
		return root;
	}

	static Button ShareIcon(string name, GameObject parent)
	{
		Button b = Btn(name, parent);
		b.gameObject.AddComponent<Animator>();
		return b;
	}

	// the puzzle's preview: its clues and title over a spinner; the entry animation ends in the
	// screenshot, whose "spawn" brings in the method icons. The frame is a blank 1200 x 630 image
	// with the 630-wide screenshot pasted at x 570.
	static GameObject PreviewGeneratorPrefab()
	{
		GameObject root = Make("Panel - Preview Generator");
		((RectTransform)root.transform).sizeDelta = new Vector2(1080, 1080);
		PreviewGenerate preview = root.AddComponent<PreviewGenerate>();
		Animator animator = root.AddComponent<Animator>();
		animator.defaultState = "Preview In";
		animator.On("Preview In", preview.ExecuteScreenshot, 1f);
		preview.Numerics = new GameObject[8];
		preview.Questions = new GameObject[8];
		preview.Answers = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			GameObject row = Make("Clue " + (i + 1), root);
			preview.Numerics[i] = Label("Number", row, (i + 1).ToString()).gameObject;
			preview.Questions[i] = Label("Question", row).gameObject;
			preview.Answers[i] = Label("Answer", row).gameObject;
		}
		preview.sprite_Preview = Sprite.Create(new Texture2D(1200, 630), new Rect(0, 0, 1200, 630), new Vector2(0.5f, 0.5f));
		preview.t_author = Label("t_author", root);
		preview.t_shareCode = Label("t_shareCode", root);
		preview.spinner = Make<Image>("img_spinner", root).gameObject;

		GameObject choices = Make("Share Choices", root);
		preview.dialogChoices = choices.AddComponent<Animator>();
		ShareChooseMethodPuzzle method = root.AddComponent<ShareChooseMethodPuzzle>();
		method.shareButtons = Inactive(Make("Share Buttons", choices));
		preview.dialogChoices.On("spawn", () => method.shareButtons.SetActive(true));
		method.b_facebook = ShareIcon("b_facebook", method.shareButtons);
		method.b_twitter = ShareIcon("b_twitter", method.shareButtons);
		method.b_sms = ShareIcon("b_sms", method.shareButtons);
		method.b_others = ShareIcon("b_others", method.shareButtons);
		method.au_leftButton = root.AddComponent<AudioSource>();
		method.anim_previewGenerator = animator;
		return root;
	}
}
