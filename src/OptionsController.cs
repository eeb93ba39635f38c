using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OptionsController: MonoBehaviour {

	/// <summary>
	/// This class will control the first screen which has the share game, audio, etc. buttons.
	/// The OptionsBehavior class deals with whichever button options is pressed.
	/// 
	/// Care must be taken to properly hide the buttons when swiching from "screen 1" to "screen2". Hence the animator were used.
	/// 
	/// </summary>

	public Animator animator;		// assignable in Oject Inspector, for layout
	public GameObject gameObject_screenFade;		// assignable in Inspector
	private FadeBehavior fade;

	public AudioSource au_backButton;
	public Animator animator_backButton;

	public int mainMenuStartScreen = 2;					// used for substate in back transition. eg. goes back from Profile/Stats screens to that main menu screen

	public bool isOptionsScreenActive = true;

	private void Awake()
	{

		if (gameObject_screenFade == null) {
			print ("****** gameObject_screenFade NOT SET!");
		} 
		if (animator == null) {
			print ("****** animator NOT SET!");
		} 
		if (animator_backButton == null) {
			print ("****** animator_backButton NOT SET!");
		} 
		if (au_backButton == null) {
			print ("****** au_backButton NOT SET!");
		} 

		SpawnOptionsScreen ();
	}

	private void Start()
	{
		
		GameObject splash = GameObject.Find ("LetterSplash");
		if (splash == null) {
			splash = (GameObject)Instantiate (Resources.Load ("LetterSplash"));
			if (splash != null) splash.name = "LetterSplash";
		}


	}
	
	private void InitFade(bool flag){
		
		GameObject go_screenFade = (GameObject) Instantiate(gameObject_screenFade);
		fade = go_screenFade.GetComponent<FadeBehavior>();
		fade.Fade(flag);
		
	}


	public void SpawnOptionsScreen ()
	{
		InitFade (false);
		animator.SetTrigger ("spawn");
	}

	public void ExitOptionsScreen ()
	{
		isOptionsScreenActive = false;
		InitFade (true);
		StartCoroutine(LoadMainMenu());
		au_backButton.Play ();
		animator_backButton.SetTrigger ("pressed");
	}

	private IEnumerator LoadMainMenu ()
	{
		yield return new WaitForSeconds (0.15f);

		GameObject stageInfo = GameObject.Find ("LoadStageInfo");

		StageInfo stageInfoScript;
		if (stageInfo == null) {
			print ("*** COULD NOT GET STAGE INFO SCRIPT!");
			print ("*** FORCING A STAGE INFO TO BE LOADED");
			GameObject tempLoadInfo = new GameObject();
			tempLoadInfo.name = "LoadStageInfo";
			stageInfoScript = tempLoadInfo.AddComponent<StageInfo>();

		}  else {
			stageInfoScript = stageInfo.GetComponent<StageInfo>();
		}

		// substance for where to go back. Used to go back to intended screen, i.e. optionsScreen uses this to go back to main menu screen 2 and 3 (for stats and profile)
		int previousScene = stageInfoScript.GetPreviousScene();
		mainMenuStartScreen = stageInfoScript.GetPreviousMainMenuScreen ();

		if (previousScene == (int)StageInfo.SCENE_ID.SCREEN_GAME || previousScene == (int)StageInfo.SCENE_ID.SCREEN_OPTIONS) { 
			stageInfoScript.switchScene (previousScene, mainMenuStartScreen);
			yield break;
		}

		stageInfoScript.switchScene ((int)StageInfo.SCENE_ID.SCREEN_MAIN_MENU, mainMenuStartScreen);

	}


	public void SetOptionsScreenActive (bool flag)
	{
		isOptionsScreenActive = flag;
	}

	void Update () 
	{
		if (!isOptionsScreenActive) return;

		// close options screen
		if (Input.GetKeyDown(KeyCode.Escape)) ExitOptionsScreen();
	}






}
