// _edit: the puzzle editor. "Editor Controller" holds the editor's scripts; the toolbar holds the
// name, author and percentage and its four buttons; the clue and answer fields feed the letter bank;
// the help screen slides in over the editor screen.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Layout
{
	static void Edit()
	{
		MainCamera();
		GameObject canvas = Canvas();
		Make<BackgroundGradient>("Canvas - background").gradientMaterial = new Material();
		GameObject controller = Make("Editor Controller", canvas);
		EditorController editor = controller.AddComponent<EditorController>();
		Editor_LetterBank bank = controller.AddComponent<Editor_LetterBank>();
		Editor_QuestionView questions = controller.AddComponent<Editor_QuestionView>();
		// a daily or downloaded puzzle's intro, which ReadFile shows while such a group is current
		controller.AddComponent<ReadFile>().gameObject_PuzzleIntro = Prefab("Puzzle Intro");

		// the editor screen: the clues and answers, the letter bank
		Editor_ScreenEditorController screenEditor = Make<Editor_ScreenEditorController>("Screen - Editor", canvas);
		screenEditor.animator = screenEditor.gameObject.AddComponent<Animator>();
		GameObject questionPanel = Make("Panel - questions", screenEditor.gameObject);
		questions.Questions = new InputField[8];
		questions.Answers = new InputField[8];
		for (int i = 0; i < 8; i++) {
			questions.Questions[i] = EditorField("if_clue" + (i + 1), questionPanel, entry => entry.id = i);
			questions.Answers[i] = EditorField("if_answer" + (i + 1), questionPanel, entry => { entry.id = i; entry.isAnswer = true; });
		}
		bank.gameObject_LetterBankView = Make("Panel - letter bank", screenEditor.gameObject);
		((RectTransform)bank.gameObject_LetterBankView.transform).sizeDelta = new Vector2(720, 240);
		bank.gameObject_letterBank = Make("Letter Bank", bank.gameObject_LetterBankView);
		((RectTransform)bank.gameObject_letterBank.transform).sizeDelta = new Vector2(700, 200);
		bank.gameObject_capsule = Prefab("Capsule");
		bank.gameObject_capsule_disabled = Prefab("Capsule Disabled");
		bank.gameObject_errorMessage = Prefab("Missing");
		bank.gameObject_GameHelp = Prefab("Game Help - Editor");

		// the toolbar: percentage, name, author, quit / reset / test / help
		GameObject toolbarPanel = Make("Panel - toolbar", canvas);
		Editor_ToolbarController toolbar = toolbarPanel.AddComponent<Editor_ToolbarController>();
		toolbar.t_percentage = bank.t_percentage = Label("t_percentage", toolbarPanel, "0%");
		toolbar.if_filename = bank.if_filename = EditorField("if_filename", toolbarPanel, entry => entry.isFilename = true);
		toolbar.if_author = bank.if_author = EditorField("if_author", toolbarPanel, entry => entry.isAuthor = true);
		toolbar.editorControllerScript = editor;
		toolbar.screen_editor = screenEditor;
		string[] names = { "b_quit", "b_reset", "b_test", "b_help" };
		for (int i = 0; i < names.Length; i++) {
			int id = i;
			Btn(names[i], toolbarPanel, null, () => toolbar.buttonPressAction(id));
		}
		toolbar.img_button_home = toolbar.img_button_reset = toolbar.img_button_test = toolbar.img_button_cancel = new Sprite();

		// the help screen: back to the editor, and what is still missing
		Editor_ScreenEditorController screenHelp = Make<Editor_ScreenEditorController>("Screen - Help", canvas);
		screenHelp.animator = screenHelp.gameObject.AddComponent<Animator>();
		toolbar.screen_help = screenHelp;
		Label("t_title", screenHelp.gameObject, "Help");
		Editor_Help help = Btn("b_back - Help", screenHelp.gameObject, "Back").gameObject.AddComponent<Editor_Help>();
		help.toolbarController = toolbar;
		help.GetComponent<Button>().onClick.AddListener(help.buttonPressAction);
		Btn("b_missingLetters", screenHelp.gameObject, "Letters", bank.HandleInEditorHelp_Letters);
		Btn("b_missingClues", screenHelp.gameObject, "Clues", questions.HandleInEditorHelp_Questions);

		editor.gameObject_screenFade = Prefab("Screen Fade");
		editor.gameObject_toolbar = toolbarPanel;
		editor.img_button_edit = new Sprite();
	}

	// an input field with its text and placeholder, Editor_EntryClue and Editor_InputListener;
	// selecting it is what Editor_EntryClue.UserSelectedInputField hears of
	static InputField EditorField(string name, GameObject parent, Action<Editor_EntryClue> setup)
	{
		GameObject g = Make(name, parent);
		g.AddComponent<Image>();
		InputField field = g.AddComponent<InputField>();
		field.textComponent = Label("Text", g);
		field.placeholder = Label("Placeholder", g);
		Editor_EntryClue entry = g.AddComponent<Editor_EntryClue>();
		entry.textField = field;
		setup(entry);
		g.AddComponent<Editor_InputListener>();
		onSelect[field] = entry.UserSelectedInputField;
		return field;
	}

	static void RegisterEditPrefabs()
	{
		Player.RegisterPrefab("Puzzle Edit Button", PuzzleEditButtonPrefab);
		Player.RegisterPrefab("Missing", MissingPrefab);
		Player.RegisterPrefab("Game Help - Editor", () => GameHelpPrefab(true));
	}

	// an editor message (Editor_Error), also the "MISSING!" mark on an empty letter place; it goes after a while
	static GameObject MissingPrefab()
	{
		GameObject g = Make("Missing");
		g.AddComponent<Image>();
		g.AddComponent<Editor_Error>().t_errorMessage = Label("t_message", g, "MISSING!");
		Destroy destroy = g.AddComponent<Destroy>();
		destroy.destroyWithTime = true;
		destroy.timerDelay = 3f;
		return g;
	}

	// the help bubble of a double tap on the clues or the letter bank: its button opens the help
	static GameObject GameHelpPrefab(bool editor)
	{
		Button b = Btn("Game Help", null, "Tap for help");
		Game_Help help = b.gameObject.AddComponent<Game_Help>();
		b.onClick.AddListener(editor ? (UnityEngine.Events.UnityAction)help.buttonPressedAction_Editor : help.buttonPressedAction);
		return Timed(b.gameObject, 5f);
	}
}
