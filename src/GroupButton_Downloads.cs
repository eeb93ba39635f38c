/*
 * Drives the download-group button on the group list. A press saves the group list's scroll
 * position. LoadStageSelect swaps the group panel for the stage-select panel, shifts the splash
 * letters left, and loads stage buttons for a fixed group id. StageInfo is found by name in Awake
 * and shared by every method; Start and ReloadList only query it for the download group count.
 */
using UnityEngine;

public class GroupButton_Downloads : MonoBehaviour {

	StageInfo stageInfoScript;
	
	public EditSelectController editSelectScript;
		
	public GameObject		gameObj_searchPuzzle;
	
	/// <summary>
	/// Set to 9997 in Awake, so after Awake the -1 guard in LoadStageSelect passes and that id
	/// becomes StageInfo's current group.
	/// </summary>
	private int		buttonID = -1;
	
	private bool				isUnlocked;

	void Awake()
	{
		if(editSelectScript == null)
		{
			print("***** editSelectScript NOT SET");
		}
		
		GameObject loadStageInfo = GameObject.Find("LoadStageInfo");
		stageInfoScript = loadStageInfo.GetComponent<StageInfo>();
		
		if(stageInfoScript == null)
		{
			print ("*** COULD NOT GET STAGE INFO SCRIPT!");
		}

		// Distinguish it from the regular buttons
		buttonID = 9997;
	}

	// Use this for initialization
	void Start ()
	{
		// Build the list of puzzle names
		InitFileList();
    }
	
	/// <summary>
	/// Repeats on demand the count query that Start makes.
	/// </summary>
	public void ReloadList()
	{
		InitFileList();
	}

	void InitFileList()
	{
		int count = stageInfoScript.GetDownloadGroupCount();
	}

	// Front-end
	public void buttonPressedAction()
	{
		// Save scroll screen Y-position
		SaveScreenYPosition();
	}

	/// <summary>
	/// Each panel is looked up by object name and skipped if it is not found. Unlike the regular
	/// group buttons, this does not delay-disable the group scroll view afterward.
	/// </summary>
	public void LoadStageSelect()
	{
		// Disable this panel
		GameObject groupSelectController_panel = GameObject.Find("Panel_Group Select");

		// Set the details for the stage select menu
		GameObject gameObject_stageSelect = GameObject.Find("Panel_Stage Select");
		
		if(groupSelectController_panel != null)
		{
			MenuStageController stageMenu = groupSelectController_panel.GetComponent<MenuStageController>();
			
			// Move this menu out
			stageMenu.GroupSelected();
		}
		
		// Move the other menu in
		if(gameObject_stageSelect != null)
		{
			MenuStageSelectController stageSelectMenu = gameObject_stageSelect.GetComponent<MenuStageSelectController>();
			
			// Move the next menu in
			stageSelectMenu.MoveIn();
		}
		
		// Shift the letters
		GameObject splashLetters = GameObject.Find("LetterSplash");
		
		if(splashLetters)
		{
			SplashLetterEffect letterEffect = splashLetters.GetComponent<SplashLetterEffect>();
			
			if(letterEffect != null)
			{
				letterEffect.ShiftLetters((int)SplashLetterEffect.SPLASH_SHIFT.SHIFT_LEFT);
			}
		}
		
		if(buttonID != -1)
		{
			stageInfoScript.setCurrentGroup(buttonID);
		
			GameObject gameObject_stageSelectView = GameObject.FindGameObjectWithTag("StageSelectView");
			
			if(gameObject_stageSelectView == null)
			{
				print("*** NO STAGE SELECT OBJECT TO LOAD!");
				// Returning here leaves the panels already moved and the letters already shifted.
				return;
			}
			
			StageSelect loadStageSelect = gameObject_stageSelectView.GetComponent<StageSelect>();
			
			loadStageSelect.LoadStageSelectButtons();
		}
		else
		{
			print("*** SETTING A GROUP WITHOUT AN ID");
		}
	}
	
	/// <summary>
	/// Both lookups are optional; a missing view or controller only logs, and the position is not
	/// saved.
	/// </summary>
	private void SaveScreenYPosition()
	{
		// SAVE THE SCROLL RECT POSITION
		GameObject gameObject_groupSelectView = GameObject.FindGameObjectWithTag("GroupSelectView");
		
		if(gameObject_groupSelectView != null)
		{
			MenuGroupController menuGroupController = gameObject_groupSelectView.GetComponent<MenuGroupController>();
			
			if(menuGroupController != null)
			{
				menuGroupController.SaveScrollRectPosition();
			}
			else
			{
				print("***** COULD NOT FIND MenuGroupController SCRIPT");
			}
		}
		else
		{
			print("***** COULD NOT FIND GroupSelectView");
		}
	}
}
