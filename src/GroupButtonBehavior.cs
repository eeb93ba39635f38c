using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GroupButtonBehavior : MonoBehaviour {
	
	StageInfo stageInfoScript;
	
	public Image	image_star;
	public Image	image_star_disabled;
	
	public Animator animator;
	
	public Button 	groupButton;
	public Text		t_groupButton;
	public Text		t_groupButtonProgress;
	public Text		t_groupButtonUnlockCount;
	
	public GameObject gameObject_newLabel;
	
	public AudioSource		a_tap;
	
	public GameObject		part_correctAnswer;
	
	public AudioClip		a_star;
	
	private int		buttonID = -1;
	
	private bool	isLocked;
	
	void Awake()
	{
		if(image_star == null || image_star_disabled == null)
		{
			print ("***** NO STAR IMAGE SET!!!");
		}
		
		if(animator == null)
		{
			print("***** animator NOT SET");
		}
		
		if(groupButton == null)
		{
			print("***** groupButton NOT SET");
		}
		
		if(t_groupButton == null || t_groupButtonProgress == null)
		{
			print("***** t_groupButton NOT SET!!!");
		}
		
		if(t_groupButtonUnlockCount == null)
		{
			print("***** t_groupButtonUnlockCount NOT SET!!!");
		}
		
		if(gameObject_newLabel == null)
		{
			print ("***** gameObject_newLabel NOT SET!!!");
		}
		
		if(a_tap == null)
		{
			print ("***** a_tap NOT SET!!!");
		}
		
		GameObject loadStageInfo = GameObject.Find ("LoadStageInfo");
		stageInfoScript = loadStageInfo.GetComponent<StageInfo>();
		
		if(stageInfoScript == null)
		{
			print ("*** COULD NOT GET STAGE INFO SCRIPT!");
		}
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Initialize the group button given its id and lock state
	public void InitGroupButton(int id, bool lockState)
	{
		buttonID = id;
		isLocked = lockState;
		
		// Disable button unlock count always
		t_groupButtonUnlockCount.enabled = false;
		
		isLocked = false;
		
		// This button is already completed, init the stars as necessary
		InitButtonProgressData(isLocked);
	}

	// Init the button based on total stage count in group and wins
	public void InitButtonProgressData(bool lockState)
	{
		int groupWins = stageInfoScript.GetNumberOfWinsInGroup(buttonID);
		int groupStagesTotalCount = stageInfoScript.getGroupStageCount(buttonID);
		
		int groupAttemptCount = stageInfoScript.GetNumberOfPlayedGamesInGroup(buttonID);
		
		t_groupButton.text = groupButton.name;

		if(!lockState && groupStagesTotalCount != 0)
		{
			if((groupWins / groupStagesTotalCount) == 1)
			{
				t_groupButtonProgress.text = "PERFECT";
				t_groupButtonProgress.fontSize = 28;
				t_groupButtonProgress.color = new Color(251.0f/255.0f, 186.0f/255.0f, 70.0f/255.0f);
				
				if(!stageInfoScript.getGroupStageIsBeat(buttonID))
				{
					StartCoroutine(PlayVictoryAnim());
					
					// Save the data
					stageInfoScript.Save();
				}
				else
				{
					// Already won, enable it
					SetWinStar(true);
				}
			}
			else
			{
				// Disable this text is this group is unopened
				if(groupAttemptCount == 0)
				{
					image_star.gameObject.SetActive(false);
					image_star_disabled.gameObject.SetActive(false);
					t_groupButtonProgress.gameObject.SetActive(false);
					return;
				}
				else
				{
					// Set star label data
					image_star.gameObject.SetActive(false);
					SetWinStar(false);
					
					t_groupButtonProgress.text = groupWins.ToString() + " / " + groupStagesTotalCount.ToString();
				}
			}
		}
		
		gameObject_newLabel.gameObject.SetActive(false);
	}
	
	// Front-end
	public void buttonPressedAction()
	{
		if(isLocked)
		{
			print("STAGE LOCKED");
			return;
		}
	
		animator.SetTrigger("pressed");
		
		a_tap.Play();
		
		// Save scroll screen Y-position
		SaveScreenYPosition();
	}
	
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
				return;
			}
			
			StageSelect loadStageSelect = gameObject_stageSelectView.GetComponent<StageSelect>();
			
			loadStageSelect.LoadStageSelectButtons();
			
			// Double showing when moving from GroupScroll to StageSelect view glitch Workaround:
			// Delay a bit before disabling a ScrollView
			StartCoroutine(DisableScrollView());
		}
		else
		{
			print("*** SETTING A GROUP WITHOUT AN ID");
		}
	}
	
	public void SetWinStar(bool flag)
	{
		if(flag)
		{
			// enable
			image_star.gameObject.SetActive(true);
			image_star_disabled.gameObject.SetActive(false);
			
		}
		else
		{
			// disable
			image_star.gameObject.SetActive(false);
			image_star_disabled.gameObject.SetActive(true);
		}
	}
	
	public void DisableWinStar()
	{
		image_star.gameObject.SetActive(false);
		image_star_disabled.gameObject.SetActive(false);
	}

	IEnumerator PlayVictoryAnim()
	{
		// Add some polish to scroll through all and chain the animation effect
		if(animator == null)
		{
			print("***** COULD NOT FIND animator");
			yield break;
		}
	
		yield return new WaitForSeconds(0.15f);

		animator.SetTrigger("win");
		
		// Set the current group state to beat
		stageInfoScript.setGroupStageIsBeat(buttonID);
		
		yield return new WaitForSeconds(0.15f);
		
		GameObject particles = Instantiate(part_correctAnswer) as GameObject;
		
		particles.transform.SetParent(image_star.gameObject.transform, false);
		
		a_tap.PlayOneShot(a_star);
		
		// Call win star activation
		ActivateWinStarAfterGroupVictory();
	}
	
	IEnumerator DisableScrollView()
	{
		yield return new WaitForSeconds(0.5f);
		
		GameObject frontEndController = GameObject.Find("FrontEnd Controller");
		frontEndController.GetComponent<FrontEndController>().EnableGroupSelectScrollView(false);
	}
	
	public void ActivateWinStarAfterGroupVictory()
	{
		StartCoroutine(BeginActivateWinStarAfterGroupVictory());
	}
	
	IEnumerator BeginActivateWinStarAfterGroupVictory()
	{
		// Wait for sound to play to avoid the text obstructing the voiceover
		yield return new WaitForSeconds(1.5f);
	
		// Enable star
		SetWinStar(true);
		
		// Reenable button progress status
		t_groupButtonProgress.gameObject.SetActive(true);
		
		// Save the data
		stageInfoScript.Save();
	}
}
