/*
 * Runs the puzzle editor's toolbar. Each toolbar button, or the escape key, passes an
 * EDITOR_BUTTONS number to buttonPressAction, which waits a short delay and then opens a
 * confirmation dialog or slides the help and editor screens. Confirming Quit or Test saves the
 * puzzle through editorControllerScript; after another delay it asks the StageInfo on the
 * LoadStageInfo object to switch scene. Confirming Reset clears the puzzle through the same
 * controller. The allowBackButton flag stops escape from opening a second Quit dialog until that
 * dialog's Cancel is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/*
 * CLASS DEFINITION
 */
public class Editor_ToolbarController : MonoBehaviour {
	/*
	 * ENUMS
	 */
	public enum EDITOR_BUTTONS { EDITOR_QUIT = 0, EDITOR_RESET, EDITOR_TEST, EDITOR_HELP};

	/*
	 * VARIABLES
	 */
	public Text t_percentage;
	public InputField if_author;
	public InputField if_filename;
	public EditorController editorControllerScript;
	public Editor_ScreenEditorController screen_help;
	public Editor_ScreenEditorController screen_editor;

	public Sprite img_button_home;
	public Sprite img_button_reset;
	public Sprite img_button_test;
	public Sprite img_button_cancel;

    /// <summary>
    /// Seconds waited before every dialog, screen move and scene switch; 0.15 is about nine frames
    /// at 60 fps.
    /// </summary>
    float delay = 0.15f;
    /// <summary>
    /// Cleared when escape or the Quit button opens the Quit dialog and set again only by that dialog's Cancel button,
    /// so escape is ignored while the dialog is open; after Save the scene changes and the flag
    /// stays cleared.
    /// </summary>
    bool allowBackButton = true;

    /*
	 * FUNCTIONS
	 */
	void Awake() {
		// Checks the Inspector references in order, prints only the first one found unassigned and
		// returns there; no other setup is done here.
		if (t_percentage == null) {
			print ("*** NO t_percentage SET!");
			return;
		}

		if (if_author == null) {
			print ("*** NO if_Author SET!");
			return;
		}

		if (if_filename == null) {
			print ("*** NO if_filename SET!");
			return;
		}

		if (editorControllerScript == null) {
			print ("*** NO editorControllerScript SET!");
			return;
		}

		if (screen_editor == null) {
			print ("*** NO screen_editor SET!");
			return;
		}

		if (screen_help == null) {
			print ("*** NO screen_help SET!");
			return;
		}
	}

	/// <summary>
	/// Entry point for toolbar buttons and the escape key; buttonID must be an EDITOR_BUTTONS value
	/// (0 quit, 1 reset, 2 test, 3 help), and any other number does nothing once the delay ends.
	/// </summary>
	public void buttonPressAction (int buttonID) {
        StartCoroutine (DisplayDialogBox (buttonID));
	}

    //Because hiding the bottom border causes some clicking problems
    IEnumerator DisplayDialogBox(int buttonID)
    {
        yield return new WaitForSeconds(delay);

        if (buttonID == (int)EDITOR_BUTTONS.EDITOR_QUIT)
        {
            DisplayDialogBox_Quit();
        } else if (buttonID == (int)EDITOR_BUTTONS.EDITOR_RESET)
        {
            DisplayDialogBox_Reset();
        } else if (buttonID == (int)EDITOR_BUTTONS.EDITOR_TEST)
        {
            DisplayDialogBox_Test();
        } else if (buttonID == (int)EDITOR_BUTTONS.EDITOR_HELP)
        {
            Handle_EditorHelp();
        }
    }

    void Update()
    {
        if (!allowBackButton)
        {
            return;
        }

        // Escape acts like the Quit button, but the flag is cleared first so repeated presses
        // during the delay cannot queue more Quit dialogs.
        if (Input.GetKeyDown("escape"))
        {
            allowBackButton = false;
            buttonPressAction((int)EDITOR_BUTTONS.EDITOR_QUIT);
        }
    }

    void DisplayDialogBox_Quit() 
	{
		allowBackButton = false;
		// Each dialog is built from the "Dialog Box" resource and placed beside the toolbar under
		// the same parent, keeping its local layout because worldPositionStays is false.
		GameObject dialogBoxPrefab = (GameObject)Instantiate (Resources.Load ("Dialog Box"));
		dialogBoxPrefab.transform.SetParent (gameObject.transform.parent, false);
		dialogBoxPrefab.name = "Dialog Box - Quit";
		dialogBoxPrefab.GetComponent<DialogBoxScript> ().InitDialogBox ("Exit Editor", "Save progress and quit editor?", "Save", "Cancel");
		// The left button is the confirm action; the right (Cancel) listener only restores
		// allowBackButton.
		dialogBoxPrefab.GetComponent<DialogBoxScript> ().button_l.onClick.AddListener (() => {
            QuitEditor();
        });
        dialogBoxPrefab.GetComponent<DialogBoxScript>().button_r.onClick.AddListener(() =>
        {
            allowBackButton = true;
        });
        dialogBoxPrefab.GetComponent<DialogBoxScript>().AddImageToButton(true, img_button_home);
		dialogBoxPrefab.GetComponent<DialogBoxScript> ().AddImageToButton (false, img_button_cancel);
    }

	/// <summary>
	/// Saves before the scene switch is scheduled, so the write happens while the editor scene is
	/// still loaded.
	/// </summary>
	public void QuitEditor()
	{
		SavePuzzleFile ();

        StartCoroutine(CloseEditor()); 
    }

    IEnumerator CloseEditor()
    {
        yield return new WaitForSeconds(delay);

        // Scene switching goes through the StageInfo on the LoadStageInfo object; if that object
        // is missing the coroutine stops and the editor stays open.
        GameObject stageInfo = GameObject.Find("LoadStageInfo");
        if (stageInfo == null)
        {
            print("*** NO LoadStageInfo GAME OBJECT FOUND!");
            yield break;
        }

		stageInfo.GetComponent<StageInfo> ().switchScene ((int)StageInfo.SCENE_ID.SCREEN_MAIN_MENU, (int)StageInfo.MAIN_MENU.SCREEN_EDITOR_SELECT);
	}

	void DisplayDialogBox_Reset() 
	{
		GameObject dialogBoxPrefab = (GameObject)Instantiate (Resources.Load ("Dialog Box"));
		dialogBoxPrefab.transform.SetParent (gameObject.transform.parent, false);
		dialogBoxPrefab.name = "Dialog Box - Reset";
		dialogBoxPrefab.GetComponent<DialogBoxScript> ().InitDialogBox ("Reset Puzzle", "Erase all entries and reset puzzle?", "Reset", "Cancel");
		// Reset has no Cancel listener, and this dialog never touches allowBackButton.
		dialogBoxPrefab.GetComponent<DialogBoxScript> ().button_l.onClick.AddListener (() => {
			Handle_EditorReset();
		});
		dialogBoxPrefab.GetComponent<DialogBoxScript> ().AddImageToButton (true, img_button_reset);
		dialogBoxPrefab.GetComponent<DialogBoxScript> ().AddImageToButton (false, img_button_cancel);
	}

	void Handle_EditorReset()
	{
		editorControllerScript.ResetPuzzleFile ();
	}

	void DisplayDialogBox_Test() 
	{
		GameObject dialogBoxPrefab = (GameObject)Instantiate (Resources.Load ("Dialog Box"));
		dialogBoxPrefab.transform.SetParent (gameObject.transform.parent, false);
		dialogBoxPrefab.name = "Dialog Box - Test";
		dialogBoxPrefab.GetComponent<DialogBoxScript> ().InitDialogBox ("Test Puzzle", "Save progress and test puzzle?", "Test", "Cancel");
		dialogBoxPrefab.GetComponent<DialogBoxScript> ().button_l.onClick.AddListener (() => {
			TestPuzzle();
		});
		dialogBoxPrefab.GetComponent<DialogBoxScript> ().AddImageToButton (true, img_button_test);
		dialogBoxPrefab.GetComponent<DialogBoxScript> ().AddImageToButton (false, img_button_cancel);
	}

	void TestPuzzle()
	{
		SavePuzzleFile ();
		// The puzzle is saved and the name typed in if_filename is stored in EditorVariables
		// before the delay starts, so both are done before the switch to the game scene.
		EditorVariables.SetFilename (if_filename.text);

        StartCoroutine(LoadGameForPuzzleTest());
    }

    IEnumerator LoadGameForPuzzleTest()
    {
        yield return new WaitForSeconds(delay);

        GameObject stageInfo = GameObject.Find("LoadStageInfo");
        if (stageInfo == null)
        {
            print("*** NO LoadStageInfo GAME OBJECT FOUND!");
            yield break;
        }

        stageInfo.GetComponent<StageInfo>().switchScene((int)StageInfo.SCENE_ID.SCREEN_GAME, (int)StageInfo.MAIN_MENU.SCREEN_EDITOR_SELECT);
    }

	void Handle_EditorHelp()
	{
        StartCoroutine(MoveScreens());
    }

    /// <summary>
    /// Calls Move on both screens in the same frame after the delay, so they change position
    /// together.
    /// </summary>
    IEnumerator MoveScreens()
    {
        yield return new WaitForSeconds(delay);

        screen_help.Move();
        screen_editor.Move();
    }

    /// <summary>
    /// Every save, whether from Quit or Test, goes through here to editorControllerScript.
    /// </summary>
    void SavePuzzleFile()
	{
		editorControllerScript.SavePuzzleFile ();
	}
}
