/*
 * Handles the front-end back buttons. A press plays a sound, fires the press animation, then uses
 * the button id to start a coroutine that waits briefly and swaps one menu panel out for another.
 * The menu controllers and stage-select layout are wired in the Inspector. The shared StageInfo
 * object is looked up by name in Start and decides whether leaving the stage list returns to the
 * group list or straight to the main menu. Every return path except the editor one also shifts the
 * splash letters right, the opposite of the left shift applied when moving forward into stage
 * select.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FrontEnd_BackButton : MonoBehaviour
{
	/// <summary>
	/// Each transition is done through these controllers' MoveIn and MoveOut calls.
	/// </summary>
	public MenuMainController mainMenuScript;
	public MenuStageController groupMenuScript;
	public MenuStageSelectController stageMenuScript;
	public MenuEditController editMenuScript;
	public StageSelect stageSelectLayoutScript;

	public AudioSource au_backSFX;
	public Animator animator;
	
	float delay = 0.15f;	// makes transition faster
	
	StageInfo stageInfoScript;

	void Awake()
	{
		// Awake only logs Inspector references that are unset and carries on.
		if(mainMenuScript == null) {
			print("***** mainMenuScript NOT SET");
		}
		
		if(groupMenuScript == null) {
			print("***** groupMenuScript NOT SET");
		}

		if(stageMenuScript == null) {
			print("***** stageMenuScript NOT SET");
		}
		
		if(editMenuScript == null) {
			print("***** editMenuScript NOT SET");
		}
		
		if(stageSelectLayoutScript == null) {
			print("***** stageSelectLayoutScript NOT SET");
		}
		
		if(au_backSFX == null) {
			print("***** au_backSFX NOT SET");
		}
		
		if(animator == null) {
			print("***** animator NOT SET");
		}
		
	}
	
	// Any end of frontend access menu
    void Start ()
	{
		// First menus
		GameObject loadStageInfo = GameObject.Find("LoadStageInfo");
		// Looked up once here and read only in the BTN_FROM_STAGE_TO_GROUP case.
		stageInfoScript = loadStageInfo.GetComponent<StageInfo>();
    }
	
	/// <summary>
	/// buttonId is a BUTTON_IDS value cast to int; any other number still plays the sound and
	/// animation but starts no transition.
	/// </summary>
	public void buttonPressedAction(int buttonId)
	{
		if(au_backSFX != null)
		{
			au_backSFX.Play();
		}
	
		if(animator != null)
		{
			animator.SetTrigger("pressed");
		}
	
		switch(buttonId)
		{
			case (int)BUTTON_IDS.BTN_FROM_GROUP_TO_MENU:
			{
				StartCoroutine(back_FromGroupToMain());
			} break;
		
			case (int)BUTTON_IDS.BTN_FROM_STAGE_TO_GROUP:
			{
				// When StageInfo reports that the current group is the download group, back skips
				// the group menu and lands on the main menu.
				if(stageInfoScript.isDownloadGroup())
				{
					StartCoroutine(back_FromStageToMain());
				}
				else
				{
					StartCoroutine(back_FromStageToGroup());
				}
			} break;
			
			case (int)BUTTON_IDS.BTN_FROM_EDITOR_TO_MENU:
			{
				StartCoroutine(back_FromEditToMain());
			} break;
		}
	}
	
	IEnumerator back_FromGroupToMain()
	{
		// The wait lets the press animation show before the panels move; the destination menu
		// moves in before the current one moves out.
		yield return new WaitForSeconds(delay);

		mainMenuScript.MoveIn();
		groupMenuScript.MoveOut();
		
		GameObject splashLetters = GameObject.Find("LetterSplash");
		
		if(splashLetters)
		{
			SplashLetterEffect letterEffect = splashLetters.GetComponent<SplashLetterEffect>();
			
			if(letterEffect != null)
			{
				// The right shift reverses the left shift that LoadStageSelect applies when
				// entering the stage list.
				letterEffect.ShiftLetters((int)SplashLetterEffect.SPLASH_SHIFT.SHIFT_RIGHT);
			}
		}
	}
	
	IEnumerator back_FromStageToGroup()
	{
		yield return new WaitForSeconds(delay);

		groupMenuScript.MoveIn();
		stageMenuScript.MoveOut();
		
		// Stage buttons are unloaded when leaving; LoadStageSelectButtons builds them again when a
		// group is opened.
		stageSelectLayoutScript.UnloadButtons();
		
		GameObject splashLetters = GameObject.Find("LetterSplash");
		
		if(splashLetters)
		{
			SplashLetterEffect letterEffect = splashLetters.GetComponent<SplashLetterEffect>();
			
			if(letterEffect != null)
			{
				letterEffect.ShiftLetters((int)SplashLetterEffect.SPLASH_SHIFT.SHIFT_RIGHT);
			}
		}
	}
	
	IEnumerator back_FromStageToMain()
	{
		yield return new WaitForSeconds(delay);

		mainMenuScript.MoveIn();
		stageMenuScript.MoveOut();
		
		stageSelectLayoutScript.UnloadButtons();
		
		GameObject splashLetters = GameObject.Find("LetterSplash");
		
		if(splashLetters)
		{
			SplashLetterEffect letterEffect = splashLetters.GetComponent<SplashLetterEffect>();
			
			if(letterEffect != null)
			{
				letterEffect.ShiftLetters((int)SplashLetterEffect.SPLASH_SHIFT.SHIFT_RIGHT);
			}
		}
	}
	
	/// <summary>
	/// Unlike the other paths, the editor-select cleanup runs at once, before the delay. A missing
	/// object or controller only logs and skips the cleanup, and the transition still happens. The
	/// main menu then enters through its editor variant.
	/// </summary>
	IEnumerator back_FromEditToMain()
	{
		// Upon pressing the back button while on the Edit Select Menu,
		// Set the delete buttons to disabled by default
		
		GameObject gameObject_EditorSelect = GameObject.FindGameObjectWithTag("EditorSelect");
		
		if(gameObject_EditorSelect == null)
		{
			print("***** COULD NOT FIND gameObject_EditorSelect!");
		}
		else
		{
			EditSelectController editorSelectController = gameObject_EditorSelect.GetComponent<EditSelectController>();
			
			if(editorSelectController == null)
			{
				print("***** COULD NOT FIND editorSelectController!");
			}
			else
			{
				editorSelectController.EnableDeleteButtons(false);
				editorSelectController.ResetDeleteButton();
			}
		}
		
		yield return new WaitForSeconds(delay);

		mainMenuScript.MoveInEditor();
		editMenuScript.MoveOut();
	}
}

// the menu's back buttons; the scene passes the same ints to buttonPressedAction
public enum BUTTON_IDS
{
	/// <summary>
	/// Values are 0, 1 and 2 in declaration order; reordering them changes what each int sent by
	/// the scene means.
	/// </summary>
	BTN_FROM_GROUP_TO_MENU,
	BTN_FROM_STAGE_TO_GROUP,
	BTN_FROM_EDITOR_TO_MENU
}
