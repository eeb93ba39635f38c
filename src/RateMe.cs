/*
 * Decides whether to prompt the player to rate the game, based on their count of won games, and
 * shows a three-button dialog for the answer. InitRateGame compares the stored win count at the
 * last prompt with the current one and, once the threshold is reached, opens the dialog after a
 * short delay. Each button records the current win count back into StageInfo.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RateMe : MonoBehaviour {

	/// <summary>
	/// Wins needed before the first prompt, used when the stored value is 0.
	/// </summary>
	private int firstTimeAskAt = 6;
	/// <summary>
	/// Extra wins required after the last prompt before asking again.
	/// </summary>
	private int askEverySetOfWonGames = 15;
	private int askedAtNumberofWins;
	/// <summary>
	/// Win count at the moment the dialog is scheduled; the button handlers store this value.
	/// </summary>
	private int lastTimeAskedAt;
	private int askAt;
	private StageInfo stageInfoScript;

	static UnityEngine.Events.UnityAction fr;

	public void InitRateGame( int previouslyAskedAt ) {

		GameObject gameObject_StageInfo = GameObject.Find( "LoadStageInfo");
		stageInfoScript = gameObject_StageInfo.GetComponent<StageInfo>();
		if( stageInfoScript == null ){
			print( "***** stageInfoScript NOT FOUND!");
			return;
		}

		int numberOfGamesWon = stageInfoScript.getNumberOfGamesWon();

		// make sure it is a new game, won, to compare
		if( numberOfGamesWon == previouslyAskedAt ){
			return;
		}

		// if the player is first entering this game
		if( previouslyAskedAt == 0 ){
			askAt = firstTimeAskAt;
		} else {  // if the player has been asked before
			askAt = previouslyAskedAt + askEverySetOfWonGames;
		}

		if( numberOfGamesWon < askAt ){
			return;
		}

		lastTimeAskedAt = numberOfGamesWon;

		StartCoroutine( RateGame() );
	}

	IEnumerator RateGame() {

		// Waits 0.15 s of scaled game time before building the dialog.
		yield return new WaitForSeconds (0.15f);
		DisplayDialogBox_RateGame ();
	}



	private void DisplayDialogBox_RateGame(){

		// Loads the prefab from Resources and parents it under the object named "Canvas" without
		// keeping world position.
		GameObject gameObject_DialogBox = Instantiate( Resources.Load("Dialog Box (3 Buttons)")) as GameObject;
		GameObject gameObject_c = GameObject.Find( "Canvas");
		gameObject_DialogBox.transform.SetParent( gameObject_c.transform, false);
		gameObject_DialogBox.name = "Dialog Box - Rate Game";

		string topTitle = "Rate Game";
		string message_a = "Hope you are Enjoying the game. Your rating would mean a lot to us. Please take a moment to review Clue Word.";
		string button_t = "Rate Game";
		string button_m = "Ask me later";
		string button_b = "Never";

		gameObject_DialogBox.GetComponent<DialogBoxThreeScript>().InitDialogBox( topTitle, message_a, button_t, button_m, button_b );

		// "Rate Game" and "Never" both store the win count with true; "Ask me later" stores it
		// with false.
		gameObject_DialogBox.GetComponent<DialogBoxThreeScript>().button_t.onClick.AddListener (() => { 
			EtceteraAndroid.openReviewPageInPlayStore(false);
			stageInfoScript.setLastAskedForRateGame( lastTimeAskedAt, true);
		});

		gameObject_DialogBox.GetComponent<DialogBoxThreeScript>().button_m.onClick.AddListener (() => { 
			stageInfoScript.setLastAskedForRateGame( lastTimeAskedAt, false);
		});

		gameObject_DialogBox.GetComponent<DialogBoxThreeScript>().button_b.onClick.AddListener (() => { 
			stageInfoScript.setLastAskedForRateGame( lastTimeAskedAt, true);
		});
		
	}
}
