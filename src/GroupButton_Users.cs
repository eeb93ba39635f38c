/*
 * Drives the "My Puzzles" group button: Awake finds the shared StageInfo on the LoadStageInfo
 * object, InitGroupButton either hides the button or shows how many user puzzles are completed,
 * and a press animates, plays the tap sound and saves the menu's scroll position. LoadStageSelect
 * slides the group panel out and the stage panel in, shifts the splash letters left, then hands
 * the button's id to StageInfo and rebuilds the stage buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroupButton_Users : MonoBehaviour
{

	private StageInfo stageInfoScript;
	
	// PUBLIC SCRIPT ELEMENTS
	public Animator animator;
	public Button groupButton;
	public Text t_groupButton_Label;
	public Text t_groupButtonStageCount;
	public EditSelectController editSelectScript;
	public AudioSource a_tap;
	
	// DYNAMIC VARIABLES
	private bool isUnlocked;
	/// <summary>
	/// Stays -1 until InitGroupButton runs; LoadStageSelect checks for -1 and then only logs
	/// instead of selecting a group.
	/// </summary>
	private int buttonID = -1;
	private UserPuzzleList puzzleList;

	// #############################################################################
	private void Awake() 
	{
		// CHECK PUBLIC VARIABLES
		if (animator == null) {print ("***** animator NOT SET");}
		if (groupButton == null) {print ("***** groupButton NOT SET");}
		if (t_groupButton_Label == null) {print ("***** t_groupButton_Label NOT SET");}
		if (t_groupButtonStageCount == null) {print ("***** t_groupButtonStageCount NOT SET");}
		if (editSelectScript == null) {print ("***** editSelectScript NOT SET");}
		if (a_tap == null) {print ("***** a_tap NOT SET!!!");}
		
		// GET THE STAGE INFO SCRIPT - HOLDS ALL GAME INFO
		GameObject gameManager = GameObject.Find("LoadStageInfo");
		stageInfoScript = gameManager.GetComponent<StageInfo>();
		if (stageInfoScript == null) {print ("*** COULD NOT GET STAGE INFO SCRIPT!");}
	}
	
	private void Start()
	{
	}

	public void InitGroupButton(int id, bool lockState)
	{
		buttonID = id;
		isUnlocked = lockState;
		
		// A false lockState hides the whole button and returns early, leaving label and count
		// unset; isUnlocked is false here, so SetActive always receives false.
		if (!isUnlocked)
		{
			gameObject.SetActive(isUnlocked);
			return;
		}
		
		t_groupButton_Label.text = "My Puzzles";
		
		// how many puzzles have been saved
		puzzleList = new UserPuzzleList();
		// The list is built fresh on each call, so the count reflects the saved puzzles at the
		// moment the button is set up.
		int completedPuzzles = puzzleList.GetCompletedPuzzlesCount();
		
		SetGroupCount(completedPuzzles );
	}
	
	public void SetGroupCount(int groupStageCount)
	{
		t_groupButtonStageCount.text = groupStageCount.ToString();
	}
	
	
	public void buttonPressedAction()
	{
		animator.SetTrigger("pressed");
		a_tap.Play();
		
		// Only records the scroll position; opening the stage list happens in LoadStageSelect,
		// which this method does not call.
		SaveScreenYPosition();
	}
	
	
	public void LoadStageSelect()
	{
		print ("--- Load completed editor files");
		GameObject goGroupSelectView = GameObject.Find("Panel_Group Select");
		GameObject goStageSelectView = GameObject.Find("Panel_Stage Select");
		
		// Each panel is looked up by name and skipped when absent, so a missing panel does not
		// stop the group selection below.
		if (goGroupSelectView != null)
		{
			MenuStageController groupScript = goGroupSelectView.GetComponent<MenuStageController>();
			groupScript.GroupSelected();
		}
		
		if (goStageSelectView != null)
		{
			MenuStageSelectController stageScript = goStageSelectView.GetComponent<MenuStageSelectController>();
			stageScript.MoveIn();
		}
		
		// SHIFT "QUICK CLUE" LETTERS
		GameObject goLetterSplash = GameObject.Find("LetterSplash");
		if (goLetterSplash) 
		{
			SplashLetterEffect sle = goLetterSplash.GetComponent<SplashLetterEffect>();
			
			if (sle != null)
			{
				sle.ShiftLetters((int)SplashLetterEffect.SPLASH_SHIFT.SHIFT_LEFT);
			}
		}
		
		if (buttonID != -1) 
		{
			stageInfoScript.setCurrentGroup(buttonID);
			
			GameObject foundObj = GameObject.FindGameObjectWithTag("StageSelectView");
			
			if (foundObj == null)
			{
				print ("*** NO STAGE SELECT OBJECT TO LOAD!");
				return;
			}
			
			StageSelect stageSelect = foundObj.GetComponent<StageSelect>();
			stageSelect.LoadStageSelectButtons();
		}
		else
		{
			print ("*** SETTING A GROUP WITHOUT AN ID");
		}
		
	}
	
	private void SaveScreenYPosition()
	{
		GameObject foundObj = GameObject.FindGameObjectWithTag("GroupSelectView");
		
		if (foundObj != null)
		{
			MenuGroupController cs = foundObj.GetComponent<MenuGroupController>();
			
			if (cs != null)
			{
				cs.SaveScrollRectPosition();	// new entries should be hidden already
			}
			else
			{
				print ("***** COULD NOT FIND MenuGroupController SCRIPT");
			}
		}
		else
		{
			print ("***** COULD NOT FIND GroupSelectView");
		}
	}
}
