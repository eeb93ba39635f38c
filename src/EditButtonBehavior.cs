/*
 * Runs the main menu's puzzle editor button. On Start it finds StageInfo through the
 * "LoadStageInfo" object, then either greys the button out as locked or unlocks it. When unlocked,
 * a "new" tag shows until StageInfo reports that the editor has been visited. A press either shows
 * a locked-editor dialog or switches the front end to the editor select screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EditButtonBehavior : MonoBehaviour
{
	public MenuMainController 		mainMenuScript;
	public MenuEditController		editMenuScript;
	public Animator					editSelectAnimator;
	public Button					b_editButton;
	public Text						t_editButton;
	public Image					img_editButtonIcon;
	public Image					img_editButton_locked;
	public Sprite					img_button_locked;

	public Text						t_newTag;

	/// <summary>
	/// Filled by InitStageInfoScript on the first successful lookup, and stays null if the object
	/// or its component is missing.
	/// </summary>
	private StageInfo 				stageInfoScript;

	void Awake()
	{
		if (mainMenuScript == null) 	{ print("***** mainMenuScript NOT SET"); }
		if (editMenuScript == null) 	{ print("***** editMenuScript NOT SET"); }
		if (editSelectAnimator == null) { print("***** editSelectAnimator NOT SET"); }
		if (t_editButton == null) 		{ print("***** t_editButton NOT SET"); }
		if (b_editButton == null) 		{ print("***** b_editButton NOT SET"); }
		if (t_newTag == null) 			{ print("***** t_newTag NOT SET"); }
	}
		
	private void InitStageInfoScript()
	{
		// The early return means UnlockEditButton can run the lookup again if it is called before
		// Start.
		if (stageInfoScript != null) { return; }

		GameObject go = GameObject.Find ("LoadStageInfo");
		if (go == null) 	{	print ("*** COULD NOT GET STAGE INFO SCRIPT!"); return;	}

		stageInfoScript = go.GetComponent<StageInfo> ();
		if (stageInfoScript == null) 	{ print ("*** COULD NOT GET StageInfo SCRIPT!"); return;	}
	}

	void Start()
	{
		InitStageInfoScript ();
		InitEditButton ();
	}

	private void InitEditButton()
	{
		// In the locked look the button is tinted to 0.37 grey and the label to 204/255, about 0.8
		// grey. The icon is hidden, and the ColorChange component and new tag are destroyed.
		bool unlocked = stageInfoScript.isEditorUnlocked ();
		if (!unlocked) {
			Destroy(gameObject.GetComponent<ColorChange> ());
			Destroy (t_newTag.gameObject);

			b_editButton.image.color = new Color (0.37f, 0.37f, 0.37f, 1f);
			t_editButton.color = new Color (204/255.0f, 204/255.0f, 204/255.0f, 1f);

			img_editButtonIcon.enabled = false;
		} else {
			UnlockEditButton ();
		}
	}

	/// <summary>
	/// Hides the lock overlay and enables the button component. The new tag is shown while the
	/// editor is unvisited and destroyed once it has been visited.
	/// </summary>
	public void UnlockEditButton()
	{
		img_editButton_locked.enabled = false;
		b_editButton.enabled = true;

		if(stageInfoScript == null) { InitStageInfoScript (); }
		if (!stageInfoScript.isEditorVisited ()) 	{ t_newTag.gameObject.SetActive(true); } 
		else 										{ Destroy (t_newTag.gameObject); }
	}

	public void doAction()
	{
		// Reads the unlock state again on each press instead of relying on the look set at Start.
		bool unlocked = stageInfoScript.isEditorUnlocked ();
		if (!unlocked) {
			StartCoroutine (DisplayDialog_UnlockEditor ());
		} else {
			GameObject frontEnd = GameObject.Find ("FrontEnd Controller");
			frontEnd.GetComponent<FrontEndController> ().EnableEditorSelect (true);

			mainMenuScript.MoveOutEditor (); 
			editMenuScript.MoveIn ();
			editSelectAnimator.SetTrigger ("move_in"); 

			frontEnd.GetComponent<FrontEndController> ().EnableGroupSelectScrollView (false);
		}
	}

	/// <summary>
	/// Waits 0.1 s, then shows a one-button dialog and puts the locked sprite on its left button.
	/// </summary>
	IEnumerator DisplayDialog_UnlockEditor()
	{
		yield return new WaitForSeconds (0.100f);	

		GameObject canvas = GameObject.Find ("Canvas");
		GameObject db = (GameObject)Instantiate (Resources.Load ("Dialog Box"));
		db.transform.SetParent (canvas.transform, false);
		db.name = "Dialog Box - Unlock Puzzle Editor";

		db.GetComponent<DialogBoxScript> ().InitDialogBox ("Puzzle Editor Locked", "Complete three puzzles to unlock the puzzle editor!" , "Let's Go!", null);
		db.GetComponent<DialogBoxScript>().button_l.onClick.AddListener(() => { return; });
		db.GetComponent<DialogBoxScript> ().AddImageToButton(true, img_button_locked);
	}
}
