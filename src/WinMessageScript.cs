/*
 * Runs the win screen for a single puzzle. Start picks a random congratulation and fills in the
 * author. It saves the hint count, answered bits and timer through StageInfo, decides whether this
 * win completes a group and logs a "Stages Completed" analytics event. After half a second, a tap
 * outside the share button leaves the scene; QuitGame picks the target scene from a new group win
 * and whether this was the daily puzzle. InitWinTimer is called from
 * outside to set the time text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class WinMessageScript : MonoBehaviour {

	public Text time;
	public Text author;
	public Text winMessage;
	public Text winMessage_shadow;
	public Text winMessage_daily;

	public GameObject gameObject_shareButton;

	public GameObject gameObject_letterSplash; // prefab to spawn

	string[] messages;

	private StageInfo stageInfoScript;
	private StageInfo temp_stageInfoScript;
	private QuestionViewController questionViewScript;

	private bool enableTouch;

	// Show at Completition if it is what is completed.
	private bool groupBeat;

	private bool didPressShare;

	void Awake() {
		// Each missing reference stops Awake before the letter splash is spawned.
		if (time == null) {
			print ("***** time GAMEOBJECT MISSING!!");
			return;
		}

		if (author == null) {
			print ("***** author GAMEOBJECT MISSING!!");
			return;
		}
		if (winMessage == null) {
			print ("***** winMessage GAMEOBJECT MISSING!!");
			return;
		}
		if (winMessage_shadow == null) {
			print ("***** winMessage_shadow GAMEOBJECT MISSING!!");
			return;
		}
		if (gameObject_shareButton == null) {
			print ("***** gameObject_shareButton GAMEOBJECT MISSING!!");
			return;
		}

		if (winMessage_daily == null) {
			print ("***** winMessage_daily GAMEOBJECT MISSING!!");
			return;
		}

		// Loads the prefab from Resources by name and keeps the spawned instance in the same
		// field.
		gameObject_letterSplash = (GameObject)Instantiate (Resources.Load ("LetterSplash_Win")); // instantiate it and keep a reference
	}


	// used for setting the messages
	private void InitMessages() {
		// Game strings 58 through 83 give 26 messages.
		messages = new string[] {GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_AMAZING),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_CONGRATS),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_WELL_DONE),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_FANTASTIC),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_INCREDIBLE),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_DANDY),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_FABULOUS),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_SUPERB),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_AWESOME),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_GREAT),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_EXCELLENT),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_WICKED),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_BEAUTIFUL),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_BRILLIANT),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_NICE),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_RADICAL),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_KILLER),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_GROOVY),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_OUTSTANDING),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_WOW),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_DAZZLING),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_DELIGHTFUL),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_DIVINE),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_MIGHTY),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_SMOOTH),
			GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_WIN_SPLENDID)};
	}


	void Start() {

		InitMessages ();

		// Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
		// messages.Length - 1.
		winMessage.text = messages [UnityEngine.Random.Range(0, messages.Length)];
		winMessage_shadow.text = winMessage.text;

		// The author and QuestionViewController are read from the object tagged GameController.
		GameObject go = GameObject.FindGameObjectWithTag ("GameController");
		if (go != null) {
			author.text = go.GetComponent<ReadFile> ().GetAuthor ();
			questionViewScript = go.GetComponent<QuestionViewController> ();
		} else {
			print ("***** GameController GAMEOBJECT MISSING!!");
		}

		GameObject g = GameObject.Find ("LoadStageInfo");
		if (g == null) {
			print ("*** COULD NOT GET STAGE INFO SCRIPT!");
			print ("*** FORCING A STAGE INFO TO BE LOADED");
			stageInfoScript = temp_stageInfoScript = gameObject.AddComponent<StageInfo> ();
		} else {
			stageInfoScript = g.GetComponent<StageInfo> ();
		}

		if (stageInfoScript.isPuzzleDay ()) {
			winMessage_daily.gameObject.SetActive (true);
		}

		int hintCount = questionViewScript.GetHintCount ();
		byte answeredBits = questionViewScript.GetAnsweredBits ();
		float timeElapsed = questionViewScript.timer;

		// NOTE::: this saves the playerprefs as well for saving and loading data
		stageInfoScript.SaveCurrentPuzzleData (hintCount, answeredBits, timeElapsed);

		CheckForGroupWin ();

		StartCoroutine (EnableTouch ()); // start waiting until you can quit




		/* 
		 * 
		 * Analytics
		 * 
		 * */
		string currentGroupName = stageInfoScript.getCurrentGroupName ();
		int currentStage = stageInfoScript.getCurrentStageNumber ();
		// For example, group "Animals" at stage 3 gives "Animals : 3".
		string groupStage = currentGroupName + " : " + currentStage.ToString ();

		string customEvent = "Stages Completed";
		var customEvent_param = new Dictionary<string, object>();
		customEvent_param.Add ("Stage Name", groupStage);

		UnityEngine.Analytics.Analytics.CustomEvent(customEvent, customEvent_param);
	}

	public void InitWinTimer(TimeSpan t) {

		string str;

		// Hours are left out when zero: 5 min 7 s shows "05:07", while 1 h 2 min 3 s shows
		// "01:02:03".
		if (t.Hours == 0) {
			str = string.Format ("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
		} else {
			str = string.Format ("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
		}

		time.text = str;
	}
		

	IEnumerator EnableTouch() {
		yield return new WaitForSeconds(0.5f);

		// A share press during the wait leaves touch disabled.
		if (didPressShare)
			yield break;

		enableTouch = true;
	}

	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			if(enableTouch) {
                
                // Check for Touch on Share Button
                Vector2 pos = Input.mousePosition;

                if(HandleShareButton(pos)) {
                    return;
                }

                else { // NOT touching the share button
                    QuitGame();
                }
                
			}
		}
	}

	private void SpawnWinGroupCelebrations() {
        // just use scene manager
        stageInfoScript.switchScene((int)StageInfo.SCENE_ID.SCREEN_GROUP_WIN, (int)StageInfo.MAIN_MENU.SCREEN_GROUP);
	}

	private void CheckForGroupWin() {

		// User-made, daily and downloaded puzzles never lead to the group win screen.
		if (stageInfoScript.isUserGroup () || stageInfoScript.isPuzzleDay () || stageInfoScript.isDownloadGroup ()) {
			return; // don't need to bother...
		}

		if (stageInfoScript == null) {
			return; // don't need to check for this...	
		}

		// A group already marked as beaten does not show the celebration again.
		bool previouslyBeat = stageInfoScript.getGroupStageIsBeat ();

		if (previouslyBeat) {
			return; // if it was previously compleated, then it won't show win screen again
		}

		// is the last puzzle in the current group
		int winsInGroup = stageInfoScript.GetNumberOfWinsInGroup ();
		int stagesInGroup = stageInfoScript.getGroupStageCount ();
		// find if equal
		if ((winsInGroup / stagesInGroup) == 1) {
			groupBeat = true;
		} else {
			groupBeat = false;
		}
	}

	void QuitGame() {
        if (stageInfoScript != null) {


            // A group win comes before the daily or normal return to the menu.
            if (groupBeat) {
                SpawnWinGroupCelebrations();
            }
            else {
                if (stageInfoScript.isPuzzleDay()) {
                    stageInfoScript.switchScene((int)StageInfo.SCENE_ID.SCREEN_MAIN_MENU, (int)StageInfo.MAIN_MENU.SCREEN_GROUP);
                }
                else {
                    stageInfoScript.switchScene((int)StageInfo.SCENE_ID.SCREEN_MAIN_MENU, (int)StageInfo.MAIN_MENU.SCREEN_STAGES); // load the menu
                }
            }
        }
        else {
            temp_stageInfoScript.switchScene((int)StageInfo.SCENE_ID.SCREEN_MAIN_MENU, (int)StageInfo.MAIN_MENU.SCREEN_STAGES);
            Destroy(temp_stageInfoScript); // remove the temporary
        }
    }


	private bool HandleShareButton(Vector2 pos) {

		RectTransform rt = gameObject_shareButton.GetComponent<RectTransform> ();

		if (rt == null) {
			print ("***** COULD NOT GET rectTransform FOR gameObject_shareButton!");
			return false;
		}

		if (RectTransformUtility.RectangleContainsScreenPoint (rt, pos, Camera.main)) {

			didPressShare = true;

			return true;
		}

		return false;
	}

	// don't load into level while screen is transitioning
	public void SetEnableTouch(bool flag) {
		// Turning touch on clears the share flag and waits 0.5 seconds again; turning it off is
		// immediate.
		if (flag) { // wait then enable touch
			didPressShare = false;
			StartCoroutine (EnableTouch ());
		} else {
			enableTouch = flag; // turn it off
		}
	}
}
