/*
 * Drives the main menu animator and decides when Escape quits the app. MoveIn and MoveInEditor set
 * the quit flag, and the other movement methods clear it. Update checks Escape only while the flag
 * is set; it saves through StageInfo when LoadStageInfo is found, then calls Application.Quit.
 */
using UnityEngine;

public class MenuMainController : MonoBehaviour
{
	public Animator animator;
	
	/// <summary>
	/// Starts false, so Escape does nothing until MoveIn or MoveInEditor runs.
	/// </summary>
	private bool enableQuitWithEscape = false;
	
	public void MoveIn()
	{
		enableQuitWithEscape = true;
		
		animator.SetTrigger("begin_out");
		animator.SetBool("move_in", true);
	}
	
	public void MoveOut()
	{
		enableQuitWithEscape = false;
		
		animator.SetBool("move_in", false);
	}

	public void BeginOut()
	{
		enableQuitWithEscape = false;
		
		animator.SetTrigger("begin_out");
		animator.SetBool("move_in", false);
	}

	public void MoveOutEditor()
	{
		enableQuitWithEscape = false;
		
		animator.SetBool("move_out_editor", true);
	}

	public void MoveInEditor()
	{
		enableQuitWithEscape = true;
		
		animator.SetBool("move_in_editor", true);
	}

	public void BeginOutForEditor()
	{
		enableQuitWithEscape = false;
		
		animator.SetTrigger("begin_editor");
	}

	/// <summary>
	/// Records the main screen as the return point before switching to options.
	/// </summary>
	public void spawnOptionsScreen()
	{
		// LINKED TO THE OPTIONS BUTTON...
		// SET THE SCENE AS THE PREVIOUS MAIN MENU SCREEN
		
		GameObject stageInfo = GameObject.Find("LoadStageInfo");
		StageInfo s_script = stageInfo.GetComponent<StageInfo>();

		s_script.SetPreviousMainMenuScreen((int)StageInfo.MAIN_MENU.SCREEN_MAIN);
		s_script.switchScene((int)StageInfo.SCENE_ID.SCREEN_OPTIONS, 0);
	}
	
	void Update()
	{
		if(enableQuitWithEscape == false)
			return;
		
		// Back CANCEL
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// save stuff
			GameObject stageInfoGO = GameObject.Find("LoadStageInfo");
			
			if(stageInfoGO == null)
			{
				print("*** COULD NOT GET STAGE INFO SCRIPT!");
			}
			else
			{
				StageInfo stageInfo_script = stageInfoGO.GetComponent<StageInfo>();
				
				// Save runs before Quit. If LoadStageInfo is missing, the app still quits without
				// saving.
				stageInfo_script.Save();
			}
			
			// exit game app
			
			print ("bye-bye!");
			// Application.Quit has no effect in the Unity Editor, so only the log shows there.
			Application.Quit();
		}
	}
}
