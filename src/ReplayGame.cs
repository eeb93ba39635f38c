/*
 * Drives the replay panel: it spawns the win letter splash, shows the current puzzle's author from
 * the GameController's ReadFile, and maps button 0 to resetting the stage and button 1 to quitting
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayGame : MonoBehaviour {

	public Text author;

	public Animator animator_Replay;
	GameObject gameObject_Toolbar;
	ButtonQuitGame quitScript;

	GameObject gameObject_letterSplash;

	// Use this for initialization
	void Awake () {

		// Without the animator the splash is never created, which ResetGame's null check allows
		// for.
		if( animator_Replay == null){
			print ("***** COULD NOT FIND  animator_Replay ANIMATOR!");
			return;
		}

		gameObject_letterSplash = Instantiate (Resources.Load ("LetterSplash_Win")) as GameObject;
	}

	void Start () {

		// Both the toolbar and its ButtonQuitGame must be found for the buttons to work; the
		// author text is set only after both lookups succeed.
		gameObject_Toolbar = GameObject.Find( "Panel - toolbar");
		if (gameObject_Toolbar == null) {
			print ("***** COULD NOT FIND  Panel - toolbar GAMEOBJECT!");
			return;
		}

		quitScript = gameObject_Toolbar.GetComponent<ButtonQuitGame>();
		if(quitScript == null){
			print ("***** COULD NOT FIND quitScript SCRIPT!");
			return;
		}

		GameObject gameObject_GC = GameObject.FindGameObjectWithTag ("GameController");
		if (gameObject_GC != null) {
			author.text = gameObject_GC.GetComponent<ReadFile>().GetAuthor();
		} else {
			print ("***** GameController GAMEOBJECT MISSING!!");
		}
	}


	public void buttonPressedAction( int buttonID ){
		
		// IDs other than 0 and 1 do nothing.
		switch( buttonID ){
		case 0: // reset game
			ResetGame();
			break;
		case 1: // quit game
			QuitGame();
			break;
		}

	}

	/// <summary>
	/// Resets the stage first, then plays the panel's exit animation and ends the splash effect if
	/// one exists.
	/// </summary>
	void ResetGame(){

		quitScript.ResetStage();
		animator_Replay.SetTrigger("exit");

		if (gameObject_letterSplash != null) {
			SplashLetterEffect_win sl = gameObject_letterSplash.GetComponent<SplashLetterEffect_win> ();
			sl.SetEnd ();
		}
	}

	void QuitGame(){
		quitScript.QuitStage(false);
	}
}
