/*
 * Routes presses on the options screen to their actions. buttonPressedAction stores an integer id
 * from OPTIONS and locks input for one second, except for the audio toggle. HandleAction then
 * waits 0.15 s and dispatches on the stored actionID. Each action does one of these: calls a
 * sibling component on the same GameObject (AudioSettings, ShareGame), swaps panels with Animator
 * triggers and the Escape flags of OptionsController and OptionsColorBehavior, spawns a dialog box
 * from Resources, or uses the StageInfo on the object named "LoadStageInfo" to reset data or
 * change scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class OptionsBehavior: MonoBehaviour
{	
	/// <summary>
	/// Buttons pass these values as plain ints, so the declared order fixes each id: for example
	/// BUTTON_AUDIO is 2 and BUTTON_COLOR is 9, and reordering the enum changes which action a
	/// button triggers.
	/// </summary>
	public enum OPTIONS {BUTTON_ADD_HINTS, BUTTON_MORE_PUZZLES, BUTTON_AUDIO, BUTTON_RATE_GAME, BUTTON_SHARE_GAME, BUTTON_FEEDBACK, BUTTON_FACEBOOK, BUTTON_RESET_GAME, BUTTON_HOW_TO_PLAY, BUTTON_COLOR};

	public GameObject gameObject_screenFade;		// assignable in Inspector
	public GameObject gameObject_howToPlay;		// assignable in Inspector
	public Animator panel_options;				// assignable in Oject Inspector, for layout
	public Animator panel_colors;					// assignable in Oject Inspector, for layout
	public OptionsController optControllerScript;
	public OptionsColorBehavior optColorControllerScript;

	public Sprite img_button_ok;
	public Sprite img_button_resetGame;
	public Sprite img_button_cancel;

	/// <summary>
	/// Written by buttonPressedAction and read by HandleAction only after its 0.15 s delay, so it
	/// holds the id of the most recent accepted press.
	/// </summary>
	private int actionID;
	/// <summary>
	/// Stays false for one second after any non-audio press, and buttonPressedAction ignores input
	/// while it is false.
	/// </summary>
	private bool enableTouch = true;


	/// <summary>
	/// These checks only print a warning and set nothing up, so each return only skips the checks
	/// that follow the first missing reference.
	/// </summary>
	private void Awake()
	{
		
		if (gameObject_screenFade == null) {
			print ("****** gameObject_screenFade NOT SET!");
			return;  
		} 
			
		if (gameObject_howToPlay == null) {
			print ("****** gameObject_howToPlay NOT SET!");
			return;  
		} 

		if (panel_options == null) {
			print ("****** panel_options NOT SET!");
			return;  
		} 

		if (panel_colors == null) {
			print ("****** panel_colors NOT SET!");
			return;  
		} 



	}

	/// <summary>
	/// Creates a new copy of the fade prefab on every call and runs Fade(true), the same argument
	/// OptionsController uses just before it leaves the options screen.
	/// </summary>
	private void InitFade(){

		GameObject go_screenFade = (GameObject) Instantiate(gameObject_screenFade);
		FadeBehavior fb = go_screenFade.GetComponent<FadeBehavior>();
		fb.Fade(true);

	}

	/// <summary>
	/// Audio is kept out of the lock so the sound toggle can be pressed repeatedly. For example, a
	/// rate-game press at t=0 makes every press ignored until t=1.0 s.
	/// </summary>
	public void buttonPressedAction(int buttonId)
	{
		if (!enableTouch) return;
		if ((buttonId != (int)OPTIONS.BUTTON_AUDIO)) DisableTouch();

		actionID = buttonId;
		StartCoroutine (HandleAction ());
	}

	/// <summary>
	/// Adds a second 0.15 s wait after the fade starts, so the store scene is requested about 0.30
	/// s after the button press.
	/// </summary>
	private IEnumerator Handle_InAppPurchases ()
	{
		yield return new WaitForSeconds (0.15f);
		Handle_LaunchStore ();
	}


	/// <summary>
	/// Ids outside the cases reach default and do nothing.
	/// </summary>
	private IEnumerator HandleAction ()
	{
		yield return new WaitForSeconds (0.15f);

		switch (actionID) {
		// The hints button and the more-puzzles button both fade and then open the same store
		// scene.
		case (int)OPTIONS.BUTTON_ADD_HINTS:
		case (int)OPTIONS.BUTTON_MORE_PUZZLES:
			InitFade ();
			StartCoroutine (Handle_InAppPurchases ());

			break;

		case (int)OPTIONS.BUTTON_AUDIO:
			Handle_Audio ();
			break;

		case (int)OPTIONS.BUTTON_COLOR:
			Handle_Color ();
			break;

		case (int)OPTIONS.BUTTON_RATE_GAME:
			Handle_RateGame ();
			break;

		case (int)OPTIONS.BUTTON_SHARE_GAME:
			Handle_ShareGame ();
			break;
			
		case (int)OPTIONS.BUTTON_FEEDBACK:
			Handle_Feedback ();
			break;

		case (int)OPTIONS.BUTTON_FACEBOOK:
			Handle_Facebook ();
			break;

		case (int)OPTIONS.BUTTON_RESET_GAME:
			Handle_ResetGame ();
			break;

		case (int)OPTIONS.BUTTON_HOW_TO_PLAY:
			Handle_HowToPlay ();
			break;

        default:
            break;

        }

	}

	private void Handle_LaunchStore ()
	{
		LaunchStore ();

	}

	private void Handle_Audio()
	{
		// AudioSettings must sit on this same GameObject. If it is missing, the press only logs a
		// message.
		AudioSettings globalSoundScript = gameObject.GetComponent<AudioSettings>();

		if (globalSoundScript == null) {
			print ("audioScript COULD NOT BE OBTAINED!");
			return;  
		} 
		globalSoundScript.ToggleSoundOption();

	}

	private void Handle_Color()
	{
		// Both panels get the "colors" trigger. Escape handling then moves from OptionsController
		// to the color screen, so the back key closes the color list instead of leaving the
		// options screen.
		panel_colors.SetTrigger ("colors");
		panel_options.SetTrigger ("colors");
		optControllerScript.SetOptionsScreenActive(false);
		optColorControllerScript.SetOptionsColorScreenActive(true);

	}

	private void Handle_RateGame()
	{
		// ShareGame must be on this GameObject, as it is for sharing and Facebook. If it is
		// missing, the press only logs a message.
		ShareGame gameScript = gameObject.GetComponent<ShareGame>();

		if (gameScript == null) {
			print ("shareScript COULD NOT BE OBTAINED!");
			return;  
		} 
		gameScript.RateGame ();

	}

	private void Handle_ShareGame()
	{

		ShareGame gameScript = gameObject.GetComponent<ShareGame>();

		if (gameScript == null) {
			print ("shareScript COULD NOT BE OBTAINED!");
			return;  
		} 
		gameScript.ShareWithOthers ();


	}

	private void Handle_Feedback()
	{
		// The mail body gathers the version string, device model and OS name so these arrive with
		// each message. It is handed to the platform email composer with false as the last
		// argument.
		string currVersion = Singleton.GetVersionString ();
		string deviceModel = SystemInfo.deviceModel;
		string os = SystemInfo.operatingSystem;

		string theBody = "Clue Word: " + currVersion + "\nDevice: " + deviceModel + "\nOS: " + os + "\n\n";

		string recipient = "feedback@obverio.com";
		string subject = "Clue Word Feedback";

		string body = "Dear Obverio,\n\n" + theBody + "\n\nI love Clue Word, but...     \n\n";

		EtceteraAndroid.showEmailComposer( recipient, subject, body, false );

	}

	private void Handle_Facebook()
	{

		ShareGame ss = gameObject.GetComponent<ShareGame>();
		if (ss == null) {
			print ("shareScript COULD NOT BE OBTAINED!");
			return;  
		} 
		ss.ShareWithFacebook();


	}


	private void Handle_ResetGame()
	{

		// Escape handling is switched off while the dialog is open. Cancel switches it back on,
		// and Reset runs ClearGameData.
		optControllerScript.SetOptionsScreenActive (false);

		// create a dialog box
		GameObject box = (GameObject) Instantiate (Resources.Load ("Dialog Box"));
		box.transform.SetParent (gameObject.transform.parent, false);

		box.name = "Dialog Box - Reset Game";
		box.GetComponent<DialogBoxScript> ().InitDialogBox ("Reset game", "Delete progress and erase all saved data?", "Reset", "Cancel");

		// left button is OK

		box.GetComponent <DialogBoxScript> ().button_l.onClick.AddListener (() => { 
			ClearGameData(); });
		box.GetComponent <DialogBoxScript> ().button_r.onClick.AddListener (() => { 
			optControllerScript.SetOptionsScreenActive(true); });
		
		// A pale red, (249,176,176)/255 ≈ (0.976, 0.690, 0.690), passed to ChangeButtonColor with
		// the flags true, false.
		Color initColor = (new Color ((249.0f / 255.0f), (176.0f / 255.0f), (176.0f / 255.0f)));
		box.GetComponent<DialogBoxScript> ().ChangeButtonColor (true, false, initColor);
		box.GetComponent<DialogBoxScript> ().AddImageToButton (true, img_button_resetGame);
		box.GetComponent<DialogBoxScript> ().AddImageToButton (false, img_button_cancel);

	}

	private void ClearGameData()
	{


		// Uses the StageInfo found by object name. If the object or its component is missing,
		// nothing is reset and no confirmation dialog appears.
		GameObject stageInfo = GameObject.Find ("LoadStageInfo");

		if (stageInfo == null) {
			print ("***** stageInfo COULD NOT BE OBTAINED!");
			return;
		} 

		StageInfo stageInfoScript = stageInfo.GetComponent<StageInfo> ();
		if (stageInfoScript == null) {
			print ("***** stageInfoScript COULD NOT BE OBTAINED!");
			return;
		} 

		stageInfoScript.ResetGameData();
		ResetGameComfirmation ();

	}

	private void ResetGameComfirmation()
	{
		// create a dialog box
		GameObject box2 = (GameObject) Instantiate (Resources.Load ("Dialog Box"));
		box2.transform.SetParent (gameObject.transform.parent, false);

		box2.name = "Dialog Box - Reset Game";
		// The null right label gives a dialog with one button. Its name is the same as that of the
		// reset prompt.
		box2.GetComponent<DialogBoxScript> ().InitDialogBox ("New Game", "Progress deleted. A fresh start!", "Let's Play!", null);
		box2.GetComponent<DialogBoxScript> ().AddImageToButton (true, img_button_ok);

	}

	private void LaunchStore ()
	{
		GameObject stageInfo = GameObject.Find ("LoadStageInfo");

		if (stageInfo == null) {
			print ("***** stageInfo COULD NOT BE OBTAINED!");
			return;
		} 

		StageInfo stageInfoScript = stageInfo.GetComponent<StageInfo> ();
		if (stageInfoScript == null) {
			print ("***** stageInfoScript COULD NOT BE OBTAINED!");
			return;
		} 

		// Asks StageInfo to switch to the in-app store scene with substate 0.
		stageInfoScript.switchScene((int)StageInfo.SCENE_ID.SCREEN_INAPPSTORE, 0);
	}

	private void Handle_HowToPlay()
	{
		// Hides the options panel with the same "colors" trigger the color screen uses, then
		// places the how-to-play prefab under this object's parent.
		panel_options.SetTrigger ("colors");
		optControllerScript.SetOptionsScreenActive (false);
		GameObject go_screenHowToPlay = (GameObject) Instantiate (gameObject_howToPlay);
		go_screenHowToPlay.transform.SetParent (gameObject.transform.parent, false);
		optControllerScript.SetOptionsScreenActive (false);

	}


	/// <summary>
	/// Each call starts its own one-second timer, which turns input back on when it ends.
	/// </summary>
	private void DisableTouch()
	{
		enableTouch = false;
		StartCoroutine(EnableTouch());
	}

	private IEnumerator EnableTouch()
	{
		yield return new WaitForSeconds(1.0f);
		enableTouch = true;
	}
}
