using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MenuGroupController : MonoBehaviour
{
	public ScrollRect scrollRect;

	public GameObject gameObject_GroupButton;
	public GameObject gameObject_GroupButtonAddMore;
	public GameObject gameObject_GroupButtonUser;
	public GameObject gameObject_GroupButtonPuzzleDay;	 // special group button for Puzzler of the Day...
	public GameObject gameObject_ScrollView;
	public GameObject gameObject_GroupSeparator;
	public GameObject gameObject_Ad_PebbleJump;
	public GameObject gameObject_PauseTouch;

	private StageInfo stageInfoScript;

	private int unlockedGroupCount;
	ArrayList buttonList;

	void Awake()
	{
		if(gameObject_GroupButton == null)
		{
			print ("*** NO gameObject_GroupButton TO DUPLICATE!");
			return;
		}
		if(gameObject_GroupButtonAddMore == null)
		{
			print ("*** NO gameObject_GroupButtonAddMore TO DUPLICATE!");
			return;
		}
		if(gameObject_GroupButtonUser == null)
		{
			print ("*** NO gameObject_GroupButtonUser TO DUPLICATE!");
			return;
		}
		if(gameObject_GroupButtonPuzzleDay == null)
		{
			print ("*** NO gameObject_GroupButtonPuzzleDay TO DUPLICATE!");
			return;
		}
		if(gameObject_ScrollView == null)
		{
			print ("*** NO SCROLL VIEW TO ATTACH OBJECT!");
			return;
		}
		if(gameObject_GroupSeparator == null)
		{
			print ("*** gameObject_GroupSeparator OBJECT!");
			return;
		}
	}

	void Start()
	{
		//-----------------
		// Get a handle for the enum of which stage it is on...
		// StageInfo script persists through scene changes...
		GameObject go = GameObject.Find("LoadStageInfo");
		stageInfoScript = go.GetComponent<StageInfo>();

		InitPuzzleOfTheDay();

		InitEditorLevels();

		InitGroupButtons();

		InitAddMoreGroupsButton();
	}

	private GameObject CreateButton(int buttonId)
	{
		GameObject newButton = Instantiate(gameObject_GroupButton);
		newButton.transform.SetParent(gameObject_ScrollView.transform, false);

		// SET BUTTON NAME...
		newButton.name = stageInfoScript.getGroupName(buttonId);

		// OBTAIN THE LOCK STATE OF THE TARGET GROUP-
		// GROUPS NOW BEGIN AT 0 by group index...
		bool lockState = stageInfoScript.getGroupLockState(buttonId);

		// GET THE NUMBER OF LEVELS WON IN TARGET GROUP
		int groupWins = stageInfoScript.GetNumberOfWinsInGroup(buttonId);

		// ATTACH THE BUTTON SCRIPT AND INPUT DATA...
		GroupButtonBehavior groupButton_Script = newButton.GetComponent<GroupButtonBehavior>();

		if(groupButton_Script != null)
		{
			groupButton_Script.InitGroupButton(buttonId, lockState);
		}
		else
		{
			print ("*** COULD NOT GET GROUP BUTTON BEHAVIOR!!");
		}
		
		Button button = newButton.GetComponent<Button>();
		button.onClick.AddListener(() => { this.PauseTouch(); });

		return (newButton);
	}

	private void InitGroupButtons()
	{
		// SCALE THE CONTENT VIEW TO MATCH THE # OF GROUPS...
		unlockedGroupCount = stageInfoScript.getNumberOfGroupsUnlocked();

		// CREATE AN ARRAY LIST TO KEEP TRACK OF EACH BUTTON -
		// NEEDED TO UPDATE THE BUTTON STATES...
		buttonList = new ArrayList();

		//------------------
		// CREATE EACH BUTTON...
		for(int i = 0; i < unlockedGroupCount; i++)
		{
			// set groupselect buttons to 3 per group
			if(i > 0 && i % 3 == 0)
			{
				AddSeparator();
			}

			GameObject newButton = CreateButton(i);

			// ADD BUTTON TO THE ARRAY LIST...
			buttonList.Add(newButton);
		}
	}

	private void AddSeparator()
	{
		GameObject newSep = Instantiate(gameObject_GroupSeparator);
		newSep.transform.SetParent(gameObject_ScrollView.transform, false);
		newSep.name = "- s p a c e -";
		
		newSep.gameObject.GetComponent<LayoutElement>().preferredHeight = (96.0f);
	}

	private void InitEditorLevels()
	{
		bool unlocked = stageInfoScript.isEditorUnlocked();
		
		if(unlocked == false)
		{
			gameObject_GroupButtonUser.SetActive(false);
			return;
		}

		//--------------
		// Set button to obtain editor/user stages...
		GroupButton_Users userGroup_script = gameObject_GroupButtonUser.GetComponent<GroupButton_Users>();
		
		if(userGroup_script == null)
		{
			print ("***** GroupButton_Users NOT OBTAINED!");
			return;
		}

		userGroup_script.InitGroupButton(9999, unlocked);

		AddSeparator();
	}

	private void InitPuzzleOfTheDay()
	{
		//--------------
		// Set button to obtain the puzzle of the day...
		GroupButton_PuzzleOfDay puzzleDayGroup_script = gameObject_GroupButtonPuzzleDay.GetComponent<GroupButton_PuzzleOfDay>();
		
		if(puzzleDayGroup_script == null)
		{
			print ("***** GroupButton_PuzzleOfDay NOT OBTAINED!");
			return;
		}
		
		puzzleDayGroup_script.InitGroupButton(9998);
	}

	private void GetNumberOfCompletedPuzzles()
	{
		GameObject editorSelect = GameObject.FindGameObjectWithTag("EditorSelect");
		
		if(editorSelect == null)
		{
			print ("***** COULD NOT FIND gameObject_EditorSelect!");
			return;
		}

		EditSelectController editSel_script = editorSelect.GetComponent<EditSelectController>();
		
		int numSolvedPuzzles = editSel_script.GetNumberOfCompletedPuzzles();
	}

	private void InitAddMoreGroupsButton()
	{
		// ONLY ADD ADD-MORE-GROUPS BUTTON IF THERE ARE UNLOCKED GROUPS STILL REMAINING...
		if(stageInfoScript.getGroupCount() != unlockedGroupCount)
		{
			int ADD_MORE_BUTTON = 1;
			
			GroupButton_AddMore addMore_script = gameObject_GroupButtonAddMore.GetComponent<GroupButton_AddMore>();
			
			if(addMore_script == null)
			{
				print ("***** GroupButton_AddMore SCRIPT NOT PRESENT");
				return;
			}
			
			addMore_script.InitButtonMode(ADD_MORE_BUTTON);
		}
	}

	public void SaveScrollRectPosition()
	{
		stageInfoScript.setGroupSelectScreenScrollYPosition(scrollRect.verticalNormalizedPosition);
	}

	public void ReLoadButtonState()
	{
		if(buttonList == null)
			return;
		
		for(int i = 0; i < buttonList.Count; i++)
		{
			GameObject obj = (GameObject)buttonList[i];
			
			obj.GetComponent<GroupButtonBehavior>().InitButtonProgressData(false);
		}

		// the daily button checks the server again: its check stops while the list is hidden
		gameObject_GroupButtonPuzzleDay.GetComponent<GroupButton_PuzzleOfDay>().InitButtonState();
	}

	public void PauseTouch()
	{
		gameObject_PauseTouch.GetComponent<PauseTouch>().BeginPauseTouch();
	}
}
