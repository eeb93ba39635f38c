/*
 * Runs the in-game toolbar of a word puzzle stage: quit, reset, hint, swap and help buttons, plus
 * the welcome and daily-puzzle dialogs. Awake finds or creates the shared StageInfo object, and
 * Start sets up the buttons and the hint counter. Button presses and the Escape key go through
 * buttonPressedAction, which waits a short delay and then opens a dialog built from a Resources
 * prefab. Each dialog's button listeners call back into this class to quit, save, reset, add
 * hints, reveal answers or resume the game. Two flags gate input: allowBackButton stays off while
 * a dialog is open, and isDialogWindowDisplayed blocks repeat presses during the delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class ButtonQuitGame : MonoBehaviour {

	private StageInfo stageInfoScript;
	/// <summary>
	/// Set only when Awake has to create the StageInfo object itself. The fallback branches of
	/// QuitStage, ReturnToEditor and InitToolBarButtons use it and destroy the component after
	/// switching scenes.
	/// </summary>
	private StageInfo temp_stageInfoScript;

	public QuestionViewController questionViewScript; //reference from Main Panel > Question
	public LetterBankController letterBankViewScript;
	public AnswerBoxController answerBoxViewScript;
	public Button buttonQuit; 
	public Button buttonReset;
	public Button buttonHint;
	public Button buttonSwap;
	public Button buttonHelp;
	public Text t_hintCount;
	public Image img_hintAdd;
	public Image img_unlimited;
	public Animator hintAnimator;
	public Sprite sprite_EditIcon;

	public AudioSource au_dialogBox;
	/// <summary>
	/// Cleared when a dialog opens and set again by that dialog's cancel or confirm listeners, so
	/// Escape cannot open a second dialog over the first.
	/// </summary>
	private bool allowBackButton = true;
	public AdMob adMobScript;

	public GameObject gameObject_howToPlay;
	public GameObject gameObject_background;
	public Sprite img_button_home;
	public Sprite img_button_reset;
	public Sprite img_button_edit;
	public Sprite img_button_cancel;
	public Sprite img_button_solve;

	private bool isPuzzleFromEditor = false;
	private bool isUnlimitedHints = false;
	/// <summary>
	/// Only covers the gap between a press and the dialog being created; HandleAction clears it
	/// right after the switch, not when the dialog closes.
	/// </summary>
	private bool isDialogWindowDisplayed = false;
	/// <summary>
	/// Seconds HandleAction waits before acting on a press.
	/// </summary>
	private float delay = 0.15f;

	public GameObject gameObject_RingEffect;
	public GameObject gameObject_RingEffectLocation;
	/// <summary>
	/// Once true, EnableResetButton stops changing the reset button, so the toolbar stays greyed
	/// out after answers are revealed.
	/// </summary>
	private bool isToolbarDisabled = false;
	public AudioSource audio_RingEffect;
	public AudioClip audio_ring;
	public bool gameIsWon; //This boolean is used to stop launching ring effects when puzzle is solved

	/* LIFECYCLE --------------- */

	private void Awake() {

		//Initialize the StageInfo object
		GameObject gameObject_StageInfo = GameObject.Find("LoadStageInfo");
		if(gameObject_StageInfo == null) {
			print ("*** COULD NOT GET STAGE INFO SCRIPT!");
			print ("*** FORCING A STAGE INFO TO BE LOADED");
			// When no object with this name exists, one is built here so the rest of the class
			// still has a StageInfo; both fields then point at the same component.
			GameObject temp_obj = new GameObject();
			temp_obj.name = "LoadStageInfo";
			stageInfoScript = temp_stageInfoScript = temp_obj.AddComponent<StageInfo>();

		} else {
			stageInfoScript = gameObject_StageInfo.GetComponent<StageInfo>();
		}


		// These checks only log missing Inspector references. Each early return just skips the
		// remaining checks, because nothing is initialised after them.
		if(questionViewScript == null) {
			print("*** COULD NOT GET questionViewScript!");
			return;
		}

		if(letterBankViewScript == null) {
			print("*** COULD NOT GET letterBankViewScript!");			
			return;
		}

		if(buttonQuit == null) {
			print("*** COULD NOT GET buttonQuit!");			
			return;
		}

		if(buttonReset == null) {
			print("*** COULD NOT GET buttonReset!");			
			return;
		}

		if(buttonHint == null) {
			print("*** COULD NOT GET buttonHint!");			
			return;
		}	

		if(buttonSwap == null) {
			print("*** COULD NOT GET buttonSwap!");			
			return;
		}	

		if(buttonHelp == null) {
			print("*** COULD NOT GET buttonSwap!");			
			return;
		}	

		if(t_hintCount == null) {
			print("*** COULD NOT GET t_hintCount!");			
			return;
		}	

		if(hintAnimator == null) {
			print("*** COULD NOT GET hintAnimator!");			
			return;
		}	

		if(sprite_EditIcon == null) {
			print("*** COULD NOT GET sprite_EditIcon!");			
			return;
		}	

		if(img_hintAdd == null) {
			print("*** COULD NOT GET img_hintAdd!");			
		}	

		if(img_unlimited == null) {
			print("*** COULD NOT GET img_unlimited!");			
		}	

		if(adMobScript == null) {
			print("*** COULD NOT GET adMobScript");	
		}

		if(gameObject_howToPlay == null) {
			print("*** COULD NOT GET gameObject_howToPlay");	
		}

		if(au_dialogBox == null) {
			print("*** COULD NOT GET au_dialogBox");	
		}

	}


	private void Start() {
		InitToolBarButtons();
		InitGameWelcome();
	}

	// Update is called once per frame
	void Update () {

		if(!allowBackButton) return;

		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape is turned off before the press is handled, so holding or repeating it cannot
			// queue more quit dialogs.
			SetAllowEscapeKey(false);
			buttonPressedAction(0);
		}	
	}



	/* CLASS METHODS ---------- */

	public void InitToolBarButtons() {
		// Reads whether the puzzle came from the editor, which decides whether button 0 later
		// opens the edit or the quit dialog.
		InitQuitButton();
		EnableResetButton();


		// isUnlimitedHints must be read before SetHintText, which uses it to pick the counter
		// layout.
		if(stageInfoScript == null) {
			isUnlimitedHints = temp_stageInfoScript.isUnlimitedHintsSet();
		} else {
			isUnlimitedHints = stageInfoScript.isUnlimitedHintsSet ();
		}

		SetHintText ();
		InitDailyPuzzle ();
		// Runs on every call, including through ResetStage, so a reset also fires the attention
		// rings again.
		StartCoroutine(AttentionHints ());
	}

	IEnumerator AttentionHints() {
		yield return new WaitForSeconds(1.5f);
		// Two rings with no sound: one at once and one 0.65 s later.
		LaunchRingEffect(2, false);
	}


	//check if daily puzzle
	//if daily puzzle, check stage progress if user has visited the daily puzzle before
	private void InitDailyPuzzle() {

		//is current stage a daily puzzle
		if(!stageInfoScript.isPuzzleDay ()) {
			return;
		}

		if(!stageInfoScript.isDailyPuzzleVisited()) {
			// The welcome dialog only appears while the daily puzzle is still marked unvisited.
			StartCoroutine(WelcomeDailyPuzzle());
		}
	}


	private void InitQuitButton() {

		GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
		if(gameController == null) {
			print("-- GameController NOT FOUND");
			return;
		}

		ReadFile readFileScript = gameController.GetComponent<ReadFile>();
		if(readFileScript == null) {
			print("-- readFileScript is NULL");
			return;
		}

		isPuzzleFromEditor = readFileScript.IsPuzzleTestFileFromEditor();

		// Regular puzzles keep the default quit icon; only editor test puzzles get the edit icon
		// and theme colour 4.
		if(!isPuzzleFromEditor) return;

		buttonQuit.image.sprite = sprite_EditIcon;
		buttonQuit.image.color = ColorTheme.GetColor(4);				
	} 



	//disable reset button if there are no answers to reset 
	public void EnableResetButton() {
		if(isToolbarDisabled) return;

		// A value of 0 means no question is answered, so there is nothing to reset and the button
		// is made non-interactive.
		byte answeredBits = questionViewScript.GetAnsweredBits();
		if(answeredBits == 0) buttonReset.interactable = false;
		else buttonReset.interactable = true;
	}



	public void buttonPressedAction(int buttonID) {

		// Presses made while an earlier press is still waiting out the delay are dropped.
		if(isDialogWindowDisplayed) return;

		isDialogWindowDisplayed = true;
		SetAllowEscapeKey(false);
		StartCoroutine(HandleAction(buttonID));
	}

	IEnumerator HandleAction(int buttonID) {

		yield return new WaitForSeconds(delay);


		// Button IDs: 0 quit or edit, 1 reset, 2 hint, 3 swap, 4 help. An ID outside these matches
		// no case, but the sound below still plays.
		switch(buttonID) {

		//Quit
		case 0: {
				if(isPuzzleFromEditor) {
					DisplayDialogBox_Edit();
				} else {
					DisplayDialogBox_Quit();
				}
				questionViewScript.PauseGame(true);
				
				break;
			}

		//Reset
		case 1: {
				DisplayDialogBox_Reset();
				questionViewScript.PauseGame(true);
				break;
			}

		//Hint
		case 2: {
				//Launch Add a hint dialog
				int numberOfHints = questionViewScript.GetHintCountRemaining();
				DisplayDialogBox_Hint(numberOfHints);
				questionViewScript.PauseGame(true);
				break;
			}

		//Swap
		case 3: {
				// Swap opens no dialog, so Escape is turned back on at once and the button is
				// simply locked for one second.
				buttonSwap.interactable = false;
				SetAllowEscapeKey(true);

				StartCoroutine(DisableSwapButton(1.0f));

				break;
			}

		//Help
		case 4:{
				questionViewScript.PauseGame(true);
				DisplayHelp();
				letterBankViewScript.EnableKeyboard(false);

				break;
			}

		}
		// Plays for every button, including swap and help.
		au_dialogBox.Play();
		isDialogWindowDisplayed = false;

	}



	/// <summary>
	/// The delay parameter hides the class field of the same name. Here it is the lock time passed
	/// in, for example 1.0 s from the swap case.
	/// </summary>
	IEnumerator DisableSwapButton(float delay) {
		yield return new WaitForSeconds(delay);
		buttonSwap.interactable = true;
	}


	/* HOME BUTTON QUIT GAME ----------------------------*/

	private void DisplayDialogBox_Quit() {

		string groupName;
		string stageNumber;

		if(stageInfoScript == null) {
			groupName = "Group 1";
			stageNumber = "1";
		} else {
			groupName = stageInfoScript.getCurrentGroupName ();
			// The stored stage number starts at zero, so index 0 is shown as "Stage 1".
			stageNumber = (stageInfoScript.getCurrentStageNumber() + 1).ToString();
		}
		
		GameObject dialog_box = (GameObject) Instantiate((GameObject)Resources.Load ("Dialog Box") );	
		dialog_box.transform.SetParent(gameObject.transform.parent, false);
		dialog_box.name = "Dialog Box - Quit";

		string msg_1 = "Abandon Stage\n" + groupName + " - Stage " + stageNumber;

		// Later checks overwrite earlier ones, so a download group title wins over the daily
		// puzzle title.
		if(stageInfoScript.isPuzzleDay()) {
			msg_1 = "Abandon Daily Puzzle";
		}


		if(stageInfoScript.isDownloadGroup()) {
			msg_1 = "Abandon Stage\n" + stageInfoScript.getCurrentStageName();
		}
	
		dialog_box.GetComponent<DialogBoxScript>().InitDialogBox(msg_1,
			"Save progress and abandon stage?",
			"Quit",
			"Cancel");

		dialog_box.GetComponent<DialogBoxScript>().AddImageToButton(true, img_button_home);
		dialog_box.GetComponent<DialogBoxScript>().AddImageToButton(false, img_button_cancel);


		// The left button quits and saves. The right button cancels, turns Escape back on and
		// resumes the paused game.
		dialog_box.GetComponent<DialogBoxScript>().button_l.onClick.AddListener(() => {
			QuitStage (true);
			});
		
		
		dialog_box.GetComponent<DialogBoxScript>().button_r.onClick.AddListener(() => {
			SetAllowEscapeKey(true);
			questionViewScript.PauseGame(false);
			});		
	}


	

	public void QuitStage(bool save) {

		// Daily puzzles go back to the group screen and other stages to the stage list. Progress
		// is saved only when the caller asks for it.
		if(stageInfoScript != null) {
			if(stageInfoScript.isPuzzleDay ()) {
				stageInfoScript.switchScene((int)StageInfo.SCENE_ID.SCREEN_MAIN_MENU, (int)StageInfo.MAIN_MENU.SCREEN_GROUP);
			} else {
				stageInfoScript.switchScene((int)StageInfo.SCENE_ID.SCREEN_MAIN_MENU, (int)StageInfo.MAIN_MENU.SCREEN_STAGES);
			}

			if(save) SaveStageProgress();
			
		} else {
			// In the fallback case the save flag is ignored and the created StageInfo component is
			// destroyed after the scene switch.
			temp_stageInfoScript.switchScene((int)StageInfo.SCENE_ID.SCREEN_MAIN_MENU, (int)StageInfo.MAIN_MENU.SCREEN_STAGES); //temporary
			Destroy(temp_stageInfoScript);
		}		
	}


	private void SaveStageProgress() {
		// Hints used, the answered-question bit flags and the elapsed timer are read from the
		// question view and saved together for this puzzle.
		int hintCount = questionViewScript.GetHintCount();
		byte ansFlags = questionViewScript.GetAnsweredBits();
		float timer = questionViewScript.timer;

		if(stageInfoScript != null) {
			stageInfoScript.SaveCurrentPuzzleData(hintCount, ansFlags, timer);
		}
	}


	/* EXIT PUZZLE TESTING MODE QUIT GAME --------------------------------*/


	private void DisplayDialogBox_Edit() {
		
		GameObject dialog_box = (GameObject) Instantiate((GameObject)Resources.Load ("Dialog Box") );	
		dialog_box.transform.SetParent(gameObject.transform.parent, false);
		dialog_box.name = "Dialog Box - Edit";
		
		dialog_box.GetComponent<DialogBoxScript>().InitDialogBox("Exit Testing",
			"Return to Edit mode?",
			"Edit",
			"Cancel");

		// The left button leaves test mode for the editor scene. The right button resumes the
		// test.
		dialog_box.GetComponent<DialogBoxScript>().button_l.onClick.AddListener(() => {
			ReturnToEditor (true);
			});
		
		
		dialog_box.GetComponent<DialogBoxScript>().button_r.onClick.AddListener(() => {
			SetAllowEscapeKey(true);
			questionViewScript.PauseGame(false);
			});		
	
		dialog_box.GetComponent<DialogBoxScript>().AddImageToButton(true, img_button_edit);
		dialog_box.GetComponent<DialogBoxScript>().AddImageToButton(false, img_button_cancel);
	}


	public void ReturnToEditor(bool save) {

		print ("ReturnToEditor");
		// The editor scene is opened with sub-screen 0.
		int sceneID = (int)StageInfo.SCENE_ID.SCREEN_EDITOR;

		if(stageInfoScript != null) {
			stageInfoScript.switchScene(sceneID, 0);
		} else {
			print ("QuitStage - temp");
			temp_stageInfoScript.switchScene(sceneID, 0);
			Destroy(temp_stageInfoScript);
		}
		

	}




		
	/* RESET BUTTON ------------------------------*/

	private void DisplayDialogBox_Reset() {
		
		GameObject dialog_box = (GameObject) Instantiate((GameObject)Resources.Load ("Dialog Box") );	
		dialog_box.transform.SetParent(gameObject.transform.parent, false);
		dialog_box.name = "Dialog Box - Reset";
		
		dialog_box.GetComponent<DialogBoxScript>().InitDialogBox("Reset Stage",
			"Erase answers and reset puzzle?",
			"Reset",
			"Cancel");
		
		// Confirming resets the stage and then resumes play. Cancelling only resumes.
		dialog_box.GetComponent<DialogBoxScript>().button_l.onClick.AddListener(() => {
			ResetStage ();
			SetAllowEscapeKey(true);
			questionViewScript.PauseGame(false);
			});
		
		
		dialog_box.GetComponent<DialogBoxScript>().button_r.onClick.AddListener(() => {
			SetAllowEscapeKey(true);
			questionViewScript.PauseGame(false);
			});		


		dialog_box.GetComponent<DialogBoxScript>().AddImageToButton(true, img_button_reset);
		dialog_box.GetComponent<DialogBoxScript>().AddImageToButton(false, img_button_cancel);
	
	}


	public void ResetStage() {
		// The answer box, hint count, question view and letter bank are cleared first.
		// InitToolBarButtons then rebuilds the toolbar from that cleared state.
		answerBoxViewScript.ClearAnswer();		
		questionViewScript.ResetHintCount();
		questionViewScript.ResetQuestionView(isUnlimitedHints);
		letterBankViewScript.ResetLetterBank();

		InitToolBarButtons();
	}

			
		
	/* HINT BUTTON ------------------------------*/

	private void DisplayDialogBox_Hint(int hintsRemaining) {
		
		GameObject dialog_box = (GameObject) Instantiate((GameObject)Resources.Load ("Dialog Box Hints") );	
		dialog_box.transform.SetParent(gameObject.transform.parent, false);
		dialog_box.name = "Dialog Box - Hint";



		bool showVideoAd = false;

		// An ad follows the hint only when at most one hint is left and hints are not unlimited.
		// For example, 3 left gives no ad, 1 left gives a hint then an ad, and 0 left opens the
		// store.
		if (hintsRemaining > 1 || isUnlimitedHints) {} 
		else showVideoAd = true;

		dialog_box.GetComponent<DialogBoxThreeScript>().InitDialogBox("Activate Hint",
			"Would you like a hint? ",
			"Show Hint",
			"Solve Puzzle",
			"Cancel");


		dialog_box.GetComponent<DialogBoxThreeScript>().button_t.onClick.AddListener(() => {

			SetAllowEscapeKey(true);
			// With no hints left the top button saves progress and opens the in-app store instead
			// of giving a hint.
			if(hintsRemaining == 0) { //launch hints view
				SaveStageProgress();
				stageInfoScript.switchScene((int)StageInfo.SCENE_ID.SCREEN_INAPPSTORE, 0);
			} else {
				AddHint(showVideoAd);
				questionViewScript.PauseGame(false);
			}
		});
		
		
		// The middle button goes through HandleRevealAnswers, which either opens the store or asks
		// for confirmation.
		dialog_box.GetComponent<DialogBoxThreeScript>().button_m.onClick.AddListener(() => {
			HandleRevealAnswers ();
			questionViewScript.PauseGame(false);
		});

		dialog_box.GetComponent<DialogBoxThreeScript>().button_b.onClick.AddListener(() => {
			SetAllowEscapeKey(true);
			questionViewScript.PauseGame(false);
			
		});	

		DialogBoxHints dialogHints = dialog_box.GetComponent<DialogBoxHints>();
		if(dialogHints != null) {

			// Icons show what the top and middle buttons will do: an add-item icon when hints are
			// used up, a video icon when an ad will play and ads are not removed, and an add-item
			// icon on solve when reveal answers is not set.
			if(hintsRemaining == 0) {
				dialogHints.EnableIcon_HintAddItem(true);
			} else if (showVideoAd && !stageInfoScript.didRemoveAds()){
				dialogHints.EnableIcon_HintVideoClip(true);
			}


			bool isRevealAnswersSet = false;
			if(stageInfoScript != null) {
				isRevealAnswersSet = stageInfoScript.isRevealAnswersSet();
			}


			if(!isRevealAnswersSet) {
				dialogHints.EnableIcon_AnswersAddItem(true);
			}
			


		}
		

	}


	private void AddHint(bool showVideoAd) {
		// The second argument is passed as false; its meaning lies inside QuestionViewController.
		questionViewScript.AddHint(isUnlimitedHints, false);

		SetHintText ();

		// The ad only plays when an AdMob reference is assigned.
		if(showVideoAd && adMobScript != null) {
			adMobScript.ShowInterstitialVideo();
		}
	}



	public void SetHintText() {


		img_unlimited.gameObject.SetActive(isUnlimitedHints);
				
		int hintsRemain = questionViewScript.GetHintCountRemaining();
		// Negative counts are clamped to 0. At 0 the number is hidden and the add-hint image is
		// shown instead.
		if(hintsRemain <= 0) {
			hintsRemain = 0;
			t_hintCount.gameObject.SetActive(false);
			img_hintAdd.gameObject.SetActive(true);
		} else {
			t_hintCount.text = hintsRemain.ToString();
			t_hintCount.gameObject.SetActive(true);
			img_hintAdd.gameObject.SetActive(false);
		}


		// Triggers fire only with limited hints: 0 left gives "add_hint" and 1 left gives
		// "last_hint". For example, 1 left shows "1" and plays last_hint.
		if(!isUnlimitedHints) {

			if (hintsRemain == 0){
				hintAnimator.SetTrigger("add_hint");
			}

			if (hintsRemain == 1) {
				hintAnimator.SetTrigger("last_hint");
			}
		} else {
			// With unlimited hints, both the count and the add image are hidden and only the
			// unlimited image set above stays visible.
			t_hintCount.gameObject.SetActive(false);
			img_hintAdd.gameObject.SetActive(false);
		}

	}


	public void ResetHints() {
		// Fires the hint button animator's "reset_hint" trigger.
		hintAnimator.SetTrigger("reset_hint");
	}


	IEnumerator WelcomeDailyPuzzle() {
		yield return new WaitForSeconds(5.0f);

		// The visited flag is saved before the dialog appears, so the message shows once even if
		// it is never dismissed.
		stageInfoScript.SetDailyPuzzleVisited(true);
		stageInfoScript.Save();



		GameObject dialog_box = (GameObject) Instantiate((GameObject)Resources.Load ("Dialog Box") );	
		dialog_box.transform.SetParent(gameObject.transform.parent, false);
		dialog_box.name = "Dialog Box - Daily Puzzle";


		// The null right label gives a single-button dialog. Unlike WelcomeGame, this one does not
		// pause the game.
		dialog_box.GetComponent<DialogBoxScript>().InitDialogBox("Daily Puzzles",
			"A FREE puzzle everyday! Come by EVERY DAY and get the challenge of the day.",
			"Awesome!",
			null);
		
		dialog_box.GetComponent<DialogBoxScript>().button_l.onClick.AddListener(() => {

			stageInfoScript.SetDailyPuzzleVisited(true);
			});
	}



	/* REVEAL ANSWERS  --------------------*/


	private void HandleRevealAnswers() {

		bool isRevealAnswersSet = false;
		if(stageInfoScript != null) {
			isRevealAnswersSet = stageInfoScript.isRevealAnswersSet();
		}


		// Without reveal answers set, progress is saved and the store is opened. Otherwise the
		// player must confirm in a second dialog.
		if(!isRevealAnswersSet) {
			SaveStageProgress();
			stageInfoScript.switchScene((int)StageInfo.SCENE_ID.SCREEN_INAPPSTORE, 0);
		} else {
			DisplayDialogBox_RevealAnswers ();
		}
	}

	private void DisplayDialogBox_RevealAnswers() {
		GameObject dialog_box = (GameObject) Instantiate((GameObject)Resources.Load ("Dialog Box") );	
		dialog_box.transform.SetParent(gameObject.transform.parent, false);
		dialog_box.name = "Dialog Box - Reveal Answers";
		
		dialog_box.GetComponent<DialogBoxScript>().InitDialogBox("Solve Puzzle",
			"Give up and reveal the puzzle answers?",
			"Solve",
			"Not yet!");
		
		dialog_box.GetComponent<DialogBoxScript>().button_l.onClick.AddListener(() => {
			RevealAnswers();
			SetAllowEscapeKey(true);
		});
		
		
		dialog_box.GetComponent<DialogBoxScript>().button_r.onClick.AddListener(() => {
			SetAllowEscapeKey(true);
		});		

		dialog_box.GetComponent<DialogBoxScript>().AddImageToButton(true, img_button_solve);
		dialog_box.GetComponent<DialogBoxScript>().AddImageToButton(false, img_button_cancel);
	}


	private void RevealAnswers() {
		// The toolbar is disabled first so later EnableResetButton calls cannot turn the reset
		// button back on. The typing area is then hidden because all answers are shown.
		DisableToolbar ();
		questionViewScript.RevealAnswers();
		answerBoxViewScript.gameObject_TypeAnswer.SetActive(false);
	}


	/* HELP BUTTON --------*/

	private void DisplayHelp() {

		// The background is named "Rules BG" below, so its presence means help is already open and
		// a second copy is not made.
		GameObject rulesBG = GameObject.Find ("Rules BG");
		if(rulesBG) {
			return;
		} 

		
		GameObject gameObject_temp = Instantiate(gameObject_howToPlay);
		
		gameObject_temp.transform.SetParent( transform.parent, false);	
		// The panel sits at z -2 and its background at z -1, placing the panel in front of the
		// background.
		gameObject_temp.transform.localPosition = new Vector3(0, 0, -2.0f);

		GameObject gameObject_background_temp = Instantiate(gameObject_background);
		gameObject_background_temp.name = "Rules BG";
		gameObject_background_temp.transform.SetParent( transform.parent, false);	
		gameObject_background_temp.transform.localPosition = new Vector3(0, 0, -1.0f);
	}




	/* WIN STAGE ------ */


	private void DisableToolbar() {
		isToolbarDisabled = true;

		//set toolbar buttons to look disabled
		ColorBlock cb = buttonHelp.colors;
		cb.disabledColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 0.5f);


		buttonHelp.colors = cb;
		buttonHint.colors = cb;
		buttonQuit.colors = cb;
		buttonSwap.colors = cb;
		buttonReset.colors = cb;

		//disable buttons
		buttonHelp.interactable = false;
		buttonHint.interactable = false;
		buttonQuit.interactable = false;
		buttonSwap.interactable = false;
		buttonReset.interactable = false;
	}


	/* BACK BUTTON --------- */

	public void SetAllowEscapeKey(bool flag) {
		allowBackButton = flag;
	}


	/* GAME WELCOME ------- */

	private void InitGameWelcome() {
		// Only the first visit to the game starts the welcome dialog.
		if(!stageInfoScript.isGameVisited()) {
			StartCoroutine(WelcomeGame());
		}
	}


	public void LaunchRingEffect(int ringCount, bool playSound) {
		int shotCount = ringCount;
		float delayAmount = 0.65f;



		// Checked only when the rings are launched. Rings already scheduled still appear if the
		// win happens during their delay.
		if(gameIsWon) {
			return;
		}


		for(int i = 0; i < shotCount; i++) {

			// Each ring starts 0.65 s after the previous one: for ringCount 3 the delays are 0,
			// 0.65 and 1.3 s.
			float currentDelay = delayAmount * i;
			StartCoroutine(ShootRing(currentDelay, playSound));
		}
		
	}
	

	IEnumerator ShootRing(float d, bool animateIcon) {
		
		yield return new WaitForSeconds(d);
		GameObject ring = Instantiate(gameObject_RingEffect);
		ring.transform.SetParent(gameObject_RingEffectLocation.transform, false);

		// When sound is requested, each ring also plays the hint button's "pressed" animation and
		// the ring sound once.
		if(animateIcon) {
			buttonHint.GetComponent<Animator>().SetTrigger("pressed");	
			audio_RingEffect.PlayOneShot(audio_ring);
		}

		
	}


	IEnumerator WelcomeGame() { 
		// The game is paused before the 1.5 s wait, so play is held until "Let's Play!" resumes
		// it.
		questionViewScript.PauseGame(true);
		yield return new WaitForSeconds(1.5f);

		// The visited flag is stored before the dialog is shown, so the welcome appears only once.
		stageInfoScript.SetGameVisited(true);
		stageInfoScript.Save();
		
		
		
		GameObject dialog_box = (GameObject) Instantiate((GameObject)Resources.Load ("Dialog Box") );	
		dialog_box.transform.SetParent(gameObject.transform.parent, false);
		dialog_box.name = "Dialog Box - Welcom to Clue Word";
		
		
		dialog_box.GetComponent<DialogBoxScript>().InitDialogBox("Welcome to Clue Word",
			"Solve the answers using the letters below. Use the hint button if you need help. — Have fun!",
			"Let's Play!",
			null);
		
		dialog_box.GetComponent<DialogBoxScript>().button_l.onClick.AddListener(() => {
			questionViewScript.PauseGame(false);
			});
	}

	public void SelfDestructForWin() {
		// Waits one second and then destroys this toolbar object. In Unity this also stops any
		// coroutines still running on this component, such as pending rings.
		StartCoroutine(KillToolbar());
	}

	IEnumerator KillToolbar() {
		yield return new WaitForSeconds(1.0f);
		Destroy(gameObject);
	}

}
