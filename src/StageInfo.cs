/*
 * Keeps the player's progress, options and purchases for a puzzle game in one object that survives
 * scene loads, and stores them as three binary files under the app's persistent data path: the
 * main game data, the daily-puzzle data and the downloaded-puzzle data. Awake builds the
 * stage-name table from the Stages groups and then calls LoadGame, which loads or creates each
 * file and sizes the scroll-position list. A current group and stage, plus three flags set by
 * setCurrentGroup, decide whether reads and writes go to built-in groups, user puzzles, the daily
 * puzzle or the downloads list. Scene changes go through switchScene, which fades out, loads the
 * scene by name and, for the main menu, restores the requested sub-screen afterwards. Purchases
 * set flags in gameData, and UnlockPurchases turns those flags into added groups.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.UI;
using Prime31;


public class StageInfo : MonoBehaviour {

	/// <summary>
	/// LoadScene indexes this array with a SCENE_ID value, so its order must match the enum below
	/// entry for entry.
	/// </summary>
	private 	string[]		sceneNames = new string[]{"_splash", "_menu", "_game", "_options", "_store", "_edit", "_groupWin"};
	/// <summary>
	/// Each value is an index into sceneNames; for example SCREEN_GAME is 2, which loads "_game".
	/// </summary>
	public 		enum SCENE_ID {SCREEN_SPLASH,  SCREEN_MAIN_MENU, SCREEN_GAME, SCREEN_OPTIONS, SCREEN_INAPPSTORE, SCREEN_EDITOR, SCREEN_GROUP_WIN}
	/// <summary>
	/// Stored in screenStart by switchScene; SetScreenStart then picks the FrontEndController entry
	/// point from it.
	/// </summary>
	public 		enum MAIN_MENU {SCREEN_STAGES =0 , SCREEN_GROUP=1, SCREEN_MAIN=2, SCREEN_EDITOR_SELECT=3 };
	private 	int 			screenToStartIn									= 	(int)MAIN_MENU.SCREEN_GROUP;
	private 	string 			stageName;
	private 	int 			currentGroup;
	private 	int 			currentStage;
	/// <summary>
	/// Stored as an int in PuzzleData.state, so NEW is 0, IN_PROGRESS is 1 and COMPLETED is 2; a
	/// freshly built PuzzleData with state 0 therefore reads as NEW.
	/// </summary>
	public 		enum 			STAGE_STATE {NEW, IN_PROGRESS, COMPLETED};
	/// <summary>
	/// File path handed in by setPuzzleDayToLoad and returned unchanged by getPuzzleDayFilePath.
	/// </summary>
	private 	string			stagePuzzleOfTheDay								= string.Empty;
	
	/// <summary>
	/// setCurrentGroup clears all three and then sets at most one of them, so only one special
	/// group mode is active at a time.
	/// </summary>
	private 	bool 			group_isDownloadFiles, group_isUserFiles, group_isPuzzleofDay;
	/// <summary>
	/// currentStageName caches a built-in stage name and is refreshed by getCurrentStageName;
	/// currentStageName_user holds the user-puzzle name chosen by setCurrentStage.
	/// </summary>
	private 	string 			currentStageName, currentStageName_user;
	
	/// <summary>
	/// groupList[g][s] is the name of stage s in built-in group g; index g lines up with
	/// gameData.groupData[g] and Stages.groupNames[g].
	/// </summary>
	private		string[][]		groupList;
	/// <summary>
	/// NewGameData creates this many groups starting at index 0, so a new save holds only group 0;
	/// other groups are appended by UnlockPurchases.
	/// </summary>
	private 	int 			numberOFreeGroups								= 1;
	/// <summary>
	/// The main-menu sub-screen requested by the last switchScene call; read by SetScreenStart
	/// after the menu scene loads.
	/// </summary>
	private 	int				screenStart 									= (int)MAIN_MENU.SCREEN_MAIN;

	/// <summary>
	/// Scroll positions are rounded to two decimals before storing; the per-group stage positions
	/// live in an ArrayList of boxed floats, each starting at 1f.
	/// </summary>
	private		float			groupSelect_yPositions;
	private		ArrayList		stageSelect_yPositions;
	private		float			editorSelect_yPositions							= 1f;
	
	/// <summary>
	/// Set by LoadScene once the load request has been made.
	/// </summary>
	public 		int 			currentScene 									= (int) SCENE_ID.SCREEN_GAME;
	/// <summary>
	/// Only stored and returned here; other scripts set and read it.
	/// </summary>
	private 	int 			previousMainMenuScreen 							= (int) MAIN_MENU.SCREEN_MAIN; //DEFAULT IS MAIN SCREEN
	public 		GameObject 		gameObject_screenFade;	
	private 	FrontEndController frontEndController;
	
	/// <summary>
	/// Recomputed by CountGamesWon each time it runs, never incremented in place.
	/// </summary>
	private		int				numOfGamesWon;
	
	/// <summary>
	/// Appended straight to Application.persistentDataPath, which is why the name begins with a
	/// slash.
	/// </summary>
	private		string			saveDataFileName								= "/playerData.dat";
	/// <summary>
	/// Total number of COMPLETED stages across all groups at which CountGamesWon unlocks the
	/// editor.
	/// </summary>
	private 	int 			neededToUnlockEditor							= 3;
	
	//daily puzzles
	private		string			saveDailyDataFileName							= "/dailyPuzzleData.dat";
	/// <summary>
	/// Year, month and day stamped by DidGetDailyPuzzle; a zero in any of them means no daily
	/// puzzle has been fetched this session. Month and day are 1-based and are used minus one as
	/// list indices.
	/// </summary>
	private		int				dailyPuzzleLoadedDate_y;
	private 	int				dailyPuzzleLoadedDate_m;
	private 	int				dailyPuzzleLoadedDate_d;
	/// <summary>
	/// Held in memory only; it is not written to any save file.
	/// </summary>
	private		bool			puzzleDayBeat;
	
	//downloads
	private		string			saveDownloadDataFileName						= "/downloadPuzzleData.dat";
	/// <summary>
	/// setCurrentStage reads a name from this list only when it is non-null.
	/// </summary>
	private		List<string>	downloadedPuzzleNames;

	/// <summary>
	/// sceneToLoad is the scene requested last; switchScene moves its old value into previousScene
	/// before overwriting it, so previousScene is the scene requested before that.
	/// </summary>
	private		int				sceneToLoad;
	private 	int 			previousScene;
	/// <summary>
	/// Set by SetBeatStageOnExit, then read and cleared by Handle_BeatStageOnReturn when the menu
	/// comes back from the game scene.
	/// </summary>
	private 	bool			beatStage; 		//did beat stage
	private		GameData		gameData;
	/// <summary>
	/// True while the editor-unlocked dialog is on screen; CountGamesWon checks it so that it does
	/// not open a second dialog, and the dialog's button clears it.
	/// </summary>
	private		bool			dbIsOn;
	private		DailyPuzzleData	dailyPuzzleData;
	private 	DownloadPuzzleData downloadPuzzleData;

	/// <summary>
	/// Builds the stage table, keeps this object across scene loads and loads every save file;
	/// LoadGame must run after groupList exists because new-save creation reads stage counts from
	/// it.
	/// </summary>
	void Awake () {
	
		// Group order here fixes the meaning of every group index used elsewhere: groupList[0] is
		// Stages.Group_01, groupList[14] is Stages.Group_15.
		groupList = new string[][] {
			  Stages.Group_01
			, Stages.Group_02
			, Stages.Group_03
			, Stages.Group_04
			, Stages.Group_05
			, Stages.Group_06
			, Stages.Group_07
			, Stages.Group_08
			, Stages.Group_09
			, Stages.Group_10
			, Stages.Group_11
			, Stages.Group_12
			, Stages.Group_13
			, Stages.Group_14
			, Stages.Group_15
		};

		//defaults - set the default stage
		currentGroup = 0;
		currentStage = 0;
		// Default selection is the first stage of the first built-in group, so getCurrentStageName
		// has a valid name before any selection is made.
		currentStageName = groupList[currentGroup][currentStage];

		// DontDestroyOnLoad keeps the object alive when scenes change; if another StageInfo
		// already exists, this new copy's GameObject is destroyed, which Unity carries out at the
		// end of the frame.
		DontDestroyOnLoad(this);
		if (FindObjectsOfType(GetType()).Length > 1) {
			Destroy(gameObject);
		}
        // Tells Mono's BinaryFormatter to use its reflection-based serializer; it is set before
        // LoadGame so every load and save below uses that mode.
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
		// Loads or creates the main, daily and download save files and prepares the
		// scroll-position list.
		LoadGame ();
	}

	/// <summary>
	/// previousScene is 0, the splash index, until a switchScene call changes it, so the color is
	/// not applied on the first Start.
	/// </summary>
	void Start () {
		if (previousScene != (int)SCENE_ID.SCREEN_SPLASH) {
			//fetch the background color
			SetColor ();
		}
	}

	//sets the background color for whole game
	public void SetColor() {
		// Reads the saved color index; gameData must already be loaded, which Awake ensures before
		// Start runs.
		print ("~~~~ Set Color: " + gameData.gameOptions.bgColorSet);
		ColorTheme.SetColor (gameData.gameOptions.bgColorSet);
	}

	/// <summary>
	/// 9999, 9998 and 9997 are sentinel numbers that switch on the user, daily or download mode;
	/// 9997 matches the groupID given to the downloads group in NewDownloadPuzzleGameData. Any
	/// other number is treated as a built-in group index. currentGroup keeps the raw number,
	/// sentinels included, so code that indexes groupList or groupData with it first checks the
	/// flags.
	/// </summary>
	public void setCurrentGroup(int groupNumber) {

		group_isUserFiles = false;
		group_isPuzzleofDay = false;
		group_isDownloadFiles = false;

		//9999 IS USER GROUP
		if (9999 == groupNumber) {
			group_isUserFiles = true;
		} 
		else if (9998 == groupNumber) {
			group_isPuzzleofDay = true;
		}
		else if(9997 == groupNumber){
			group_isDownloadFiles = true;
		}
		
		currentGroup = groupNumber;
	}

	/// <summary>
	/// For user puzzles the name is resolved now through UserPuzzleList; for downloads it is taken
	/// from downloadedPuzzleNames when that list exists. Built-in names are resolved later by
	/// getCurrentStageName.
	/// </summary>
	public void setCurrentStage(int stageNumber) {

		currentStage = stageNumber;

		//check if user files or Download files
		if (group_isUserFiles) {
			currentStageName_user 	=  	GetUserStageName(stageNumber);
		}
		
		if(group_isDownloadFiles && downloadedPuzzleNames != null){
			currentStageName_user = downloadedPuzzleNames[stageNumber];
		}
	}

	/// <summary>
	/// groupNumber is an index into gameData.groupData, not a sentinel; the change is saved only by
	/// the next Save call.
	/// </summary>
	public void setUnlockGroup(int groupNumber) {
		gameData.groupData [groupNumber].locked = false;
	}

	public void setAudioOn(bool flag) {
		gameData.gameOptions.audioIsOn = flag;
	}

	/// <summary>
	/// Both values are written to disk at once, so the rate-game prompt state survives a restart.
	/// </summary>
	public void setLastAskedForRateGame(int askedAt, bool neverAskAgain) {
		gameData.gameOptions.rateGame.lastTimeAskedAt = askedAt;
		gameData.gameOptions.rateGame.neverAsk = neverAskAgain;
		Save ();
	}

	/// <summary>
	/// Only built-in groups have a slot in stageSelect_yPositions, so the three special group modes
	/// return without storing anything.
	/// </summary>
	public void setStageSelectScreenScrollYPosition(float yPos) {

		if(group_isPuzzleofDay) {
			return;
		}
		if(group_isUserFiles) {
			return;
		}
		if (group_isDownloadFiles) {
			return;
		}


		if (currentGroup < 0 || currentGroup > gameData.groupData.Count) {
			stageSelect_yPositions[currentGroup] = 1f;
			return;
		}


		//prevent from getting 0-1 range, limit to two decimals
		yPos = (float) System.Math.Round(yPos, 2);
		// Example: a yPos of 0.4567 is stored as 0.46 for the current group.
		stageSelect_yPositions[currentGroup] = yPos;
	}

	/// <summary>
	/// Returns the default top position 1f in the special group modes or when currentGroup is
	/// outside the list; otherwise the stored value for the current group.
	/// </summary>
	public float getStageSelectScreenScrollYPosition(){

		if (group_isUserFiles || group_isPuzzleofDay || group_isDownloadFiles) {
			return 1f;
		}


		if (currentGroup < 0 || currentGroup > gameData.groupData.Count) {
			return 1f;
		}

		// Each element was added as a boxed float, so the cast unboxes it back to float.
		return (float) stageSelect_yPositions[currentGroup];
	}

	/// <summary>
	/// A single position is kept for the group list, unlike the per-group stage positions.
	/// </summary>
	public void setGroupSelectScreenScrollYPosition(float yPos) {
		//prevent from getting 0-1 range, limit to two decimals
		yPos = (float) System.Math.Round(yPos, 2);
		groupSelect_yPositions = yPos;

	}
	public float getGroupSelectScreenScrollYPosition(){
		return groupSelect_yPositions;
	}

	public void setEditorSelectScreenScrollYPosition(float yPos) {
		//prevent from getting 0-1 range, limit to two decimals
		yPos = (float) System.Math.Round(yPos, 2);
		editorSelect_yPositions = yPos;
	}
	public float getEditorSelectScreenScrollYPosition(){
		return editorSelect_yPositions;
	}

	/// <summary>
	/// Marks the group beaten in memory; the flag reaches disk only with the next Save.
	/// </summary>
	public void setGroupStageIsBeat(int groupNumber){
		gameData.groupData[groupNumber].isBeat = true;
	}

	/// <summary>
	/// Saved immediately so the chosen background color is restored on the next launch.
	/// </summary>
	public void setBGColor(int colorIndex) {
		gameData.gameOptions.bgColorSet = colorIndex;
		Save ();
	}

	/// <summary>
	/// Copies the Singleton version constants into gameData without saving;
	/// UdpateGameToLatestVersion below does the same and then saves.
	/// </summary>
	public void setVersion_number() {
		gameData.version_num = Singleton.VERSION_NUM;
		gameData.version_decimal = Singleton.VERSION_DECIMAL;
		gameData.version_sub_decimal = Singleton.VERSION_SUB_DECIMAL;
	}
	public void UdpateGameToLatestVersion() {
		setVersion_number();
		Save ();
	}

	/// <summary>
	/// The visited flags here and below change gameData in memory only; they are written out by the
	/// next Save call.
	/// </summary>
	public void SetGameVisited(bool flag) {
		gameData.isGameVisited = flag;
	}
	
	public void SetEditorVisited(bool flag) {
		gameData.isEditorVisited = flag;
	}

	public void setPuzzleDayToLoad(string puzzlepath){
		stagePuzzleOfTheDay = puzzlepath;
	}

	public void SetDailyPuzzleVisited(bool flag) {
		gameData.isDailyPuzzleVisited = flag;
	}

	/// <summary>
	/// Also set by SetBeatStageOnExit when the daily puzzle is active.
	/// </summary>
	public void SetPuzzleDayBeat(bool flag){
		puzzleDayBeat = flag;
	}
	
	//clue word popup
	public bool isClueWord2_Ad_Visited() {
		return gameData.isClueWord2_Ad_Shown;
	}

	public void SetClueWord2_Ad_Visited(bool flag) {
		gameData.isClueWord2_Ad_Shown = flag;
	}



	/// <summary>
	/// Downloads and the daily puzzle report fixed labels; user puzzles return the name cached by
	/// setCurrentStage; built-in groups re-read the name from groupList for the current group and
	/// stage and refresh the cache.
	/// </summary>
	public string getCurrentStageName() {
		if (group_isUserFiles || group_isDownloadFiles) {
			
			//download - no stage name required
			if(group_isDownloadFiles){
				return  "Downloaded Puzzle";
			}
			return currentStageName_user;
		} else if(group_isPuzzleofDay){
			return "Daily Puzzle";
		} else {
			currentStageName = groupList[currentGroup][currentStage];
			return currentStageName;
		}
	}

	/// <summary>
	/// Unlike getCurrentStageName this resolves any stage number, for lists; the download branch is
	/// taken only when the download content exists.
	/// </summary>
	public string getStageName (int theStageNumber) {
		if (group_isUserFiles) {
			return GetUserStageName (theStageNumber);
		}
		else if(group_isDownloadFiles && downloadPuzzleData.puzzleContent != null){
			return GetDownloadStageName(theStageNumber);
		}
		else {
			return groupList [currentGroup][theStageNumber];
		}
	}

	public int getCurrentGroup() {
		return currentGroup;
	}

	/// <summary>
	/// The three special modes have fixed display names; built-in groups use Stages.groupNames at
	/// the current group index.
	/// </summary>
	public string getCurrentGroupName() {
		if (group_isUserFiles) {
			return "My Puzzles";
		} else if (group_isPuzzleofDay) {
			return "Puzzle of the Day";
		} else if (group_isDownloadFiles) {
			return "Downloads";
		} else {

			return Stages.groupNames [currentGroup];
		}
	}

	public int getCurrentStageNumber() {
		return currentStage;
	}

	/// <summary>
	/// A fresh UserPuzzleList is built on each call, and the name is the one at this index among
	/// the completed user puzzles.
	/// </summary>
	private string GetUserStageName(int theStageNumber) {
		UserPuzzleList userPuzzles = new UserPuzzleList();
		int numPuzzlesCompleted = userPuzzles.GetCompletedPuzzlesCount ();
		string userPuzzleName = userPuzzles.GetCompletedFilename (theStageNumber);
		
		return userPuzzleName;
	}

	/// <summary>
	/// Stage count for the active mode: 0 for the daily puzzle, the number of completed user
	/// puzzles for the user group, the length of the download list (0 when there is no content) for
	/// downloads, and the row length of groupList for a built-in group.
	/// </summary>
	public int getGroupStageCount(){ 
		
		//PUZZLE OF DAY
		if (group_isPuzzleofDay) {
			return 0; 
		} 
		
		if (group_isUserFiles) {
			//check if no user files
			UserPuzzleList userPuzzles = new UserPuzzleList();
			int numPuzzlesCompleted = userPuzzles.GetCompletedPuzzlesCount ();
		
			if (numPuzzlesCompleted == 0) {
				return numPuzzlesCompleted;
			} else {
				return numPuzzlesCompleted;
			}
		} else if (group_isDownloadFiles) {
			if(downloadPuzzleData.puzzleContent == null){
				return 0;
			}
			else return GetDownloadGroupCount();
		}
		else {
			return groupList[currentGroup].Length;
		}
	}
	//parameterized one, used as support function when switching back to StageSelect
	public int getGroupStageCount(int groupNumber) {
		return groupList[groupNumber].Length;
	}

	public int getGroupCount() {
		return groupList.Length;
	}

	public string getGroupName(int groupID) {
		return Stages.groupNames [groupID];
	}

	public int getNumberOfGroupsUnlocked() {
		// The number of groups that have a save slot in groupData, which includes any slot whose
		// locked flag is set.
		return gameData.groupData.Count;
	}

	public bool getGroupLockState(int groupID) {
		return gameData.groupData[groupID].locked;
	}

	public int getNumberOfGamesWon() {
		// Recounting first keeps the value current; the recount can also unlock the editor, open
		// its dialog and save.
		CountGamesWon ();
		return numOfGamesWon;
	}
	
	public float getPercentageOfGamesWon() {
		// Returns a fraction, not a percentage; for example 3 completed stages out of 40 gives
		// 0.075.
		return CountPercentageWon ();
	}	

	public bool isAudioOn() {
		return gameData.gameOptions.audioIsOn;
	}

	public bool isEditorUnlocked() {
		return gameData.isEditorUnlocked;
	}

	public bool isDailyPuzzleVisited() {
		return gameData.isDailyPuzzleVisited;
	}

	public bool isEditorVisited() {
		return gameData.isEditorVisited;
	}

	public bool isGameVisited() {
		return gameData.isGameVisited;
	}

	public bool isUserGroup() {
		return group_isUserFiles;
	}

	public bool isPuzzleDay() {
		return group_isPuzzleofDay;
	}

	public bool isDownloadGroup() {
		return group_isDownloadFiles;
	}

	//IN APP STORE CHECKS
	public bool isUnlimitedHintsSet() {
		return gameData.gamePurchases.hasUnlimitedHints;
	}

	public bool isRevealAnswersSet() {
		return gameData.gamePurchases.hasRevealAnswers;
	}

	//any additional hints
	public int getNumberOfAdditionaHints() {
		int numOfHints = 0;
		if(gameData.gamePurchases.addHint_1) {
			numOfHints++;
		}
		if(gameData.gamePurchases.addHint_2) {
			numOfHints++;
		}
		if(gameData.gamePurchases.addHint_3) {
			numOfHints++;
		}
		if(gameData.gamePurchases.addHint_4) {
			numOfHints++;
		}
		if(gameData.gamePurchases.addHint_5) {
			numOfHints++;
		}
		
		return numOfHints;
		
	}

	public GamePurchases getGamePurchases() {		
		return gameData.gamePurchases;
	}

	public float getVersion_number() {
		return gameData.version_num;
	}
	public float getVersion_decimal() {
		return gameData.version_decimal;
	}
	public float getVersion_subdecimal() {
		return gameData.version_sub_decimal;
	}

	/// <summary>
	/// The user group always reports beaten; other modes look up the current group's saved flag.
	/// </summary>
	public bool getGroupStageIsBeat() {
		
		//check if user files
		if (group_isUserFiles) {
			return true;
		}
		
		return getGroupStageIsBeat (currentGroup);
	}

	public bool getGroupStageIsBeat(int groupNumber) {
		return gameData.groupData[groupNumber].isBeat;
	}
	
	public int getBGColor() {
		return gameData.gameOptions.bgColorSet;
	}

	public string getPuzzleDayFilePath() {
		return stagePuzzleOfTheDay;
	}
	
	public bool isPuzzleDayBeat() {
		return puzzleDayBeat;
	}

	public bool didRemoveAds() {
		return gameData.gamePurchases.removeAds;
	}




	// SCENE LOADING
	//defaults
	public void switchScene (int scene, int screen) {
		previousScene 			= 	sceneToLoad;
		sceneToLoad 			= 	scene;
		screenStart 			=	screen;
		float waitTime 			= 0.0F;

		if(gameObject_screenFade != null) {	
			//black out current scene
			GameObject copy 						= 	Instantiate (gameObject_screenFade) as GameObject;
			FadeBehavior fadeBhvr 					= 	copy.GetComponent<FadeBehavior> ();
			fadeBhvr.Fade (true);

			waitTime = 0.2F;
		}

		// The coroutine is started by name with waitTime as its argument, so renaming LoadScene
		// means updating this string as well.
		StartCoroutine ("LoadScene", waitTime);
	}

	/// <summary>
	/// Waits out the fade, requests the scene by name from sceneNames, starts main-menu setup as a
	/// separate coroutine, and then starts or stops the letter splash effect according to the
	/// target scene.
	/// </summary>
	IEnumerator LoadScene(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		Application.LoadLevel(sceneNames[sceneToLoad]);
		
		//only for main menu
		if (sceneToLoad == (int)SCENE_ID.SCREEN_MAIN_MENU) {
			// SetScreenStart yields once before searching for the menu's objects, so the lookup
			// runs on a later frame than the load request.
			StartCoroutine(SetScreenStart());
		}

		currentScene = sceneToLoad;
		
		//dispose of LetterSplash 
		GameObject gameObj = GameObject.Find ("LetterSplash");
		if (gameObj) {
			SplashLetterEffect se = gameObj.GetComponent<SplashLetterEffect>();
			if (se) {
				if (sceneToLoad == (int)SCENE_ID.SCREEN_MAIN_MENU) {
					se.LoadLetters ();
				}
				else if (sceneToLoad == (int)SCENE_ID.SCREEN_GAME || sceneToLoad == (int)SCENE_ID.SCREEN_EDITOR) {
					se.StopSplashLetterEffect ();
				}
			}
		}

	
	}

	/// <summary>
	/// Finds the menu's FrontEndController, opens the sub-screen stored in screenStart, reports a
	/// stage win when returning from the game, sets the group scroll view, may start the rate-game
	/// prompt and makes sure a LetterSplash object exists.
	/// </summary>
	IEnumerator SetScreenStart() {
		yield return new WaitForSeconds(0);
		
		GameObject gameObject_frontEnd = GameObject.Find ("FrontEnd Controller");
		if(gameObject_frontEnd == null) {
			print ("***** COULD NOT FIND gameObject_frontEnd GAMEOBJECT");
			yield break;
		}
		
		frontEndController = gameObject_frontEnd.GetComponent<FrontEndController> ();
		if (frontEndController != null) {
			// No call is made for SCREEN_MAIN.
			switch (screenStart) {
			case (int)MAIN_MENU.SCREEN_STAGES:
				frontEndController.BeginFromStages ();
				break;
			case (int)MAIN_MENU.SCREEN_GROUP:
				frontEndController.BeginFromGroups ();
				break;
			case (int)MAIN_MENU.SCREEN_MAIN:
				
				break;
			case (int)MAIN_MENU.SCREEN_EDITOR_SELECT:
				frontEndController.BeginFromEditorSelect ();
				break;
			}
			
		} else {
			print ("***** COULD NOT FIND frontEndController SCRIPT");
		}
		
		//came from game screen back to the main menu
		if (previousScene == (int)SCENE_ID.SCREEN_GAME && sceneToLoad == (int)SCENE_ID.SCREEN_MAIN_MENU) {
			//handle the bit
			Handle_BeatStageOnReturn ();
		}
		
		
		// The group scroll view is hidden when the menu opens on the stage list or the editor
		// selection, and shown for the other sub-screens.
		if (screenStart == (int)MAIN_MENU.SCREEN_EDITOR_SELECT || screenStart == (int)MAIN_MENU.SCREEN_STAGES) {
			frontEndController.EnableGroupSelectScrollView (false);
		} else {
			frontEndController.EnableGroupSelectScrollView (true);
		}
		
		//if the game hasn't been rated and user has not declined we'll check if time to ask
		if (!gameData.gameOptions.rateGame.gameIsRated) {
			// Runs only when the game is not rated and the player has not declined; RateMe is
			// looked up on this same GameObject. If it is missing the coroutine ends here, which
			// also skips the LetterSplash step below.
			if(!gameData.gameOptions.rateGame.neverAsk) {
				RateMe rateMeScript = gameObject.GetComponent<RateMe>();
				if( rateMeScript == null) {
					print ("***** rateMeScript NOT FOUND!!");
					yield break;
				}
				
				rateMeScript.InitRateGame (gameData.gameOptions.rateGame.lastTimeAskedAt);
			}
		}

		// A LetterSplash is created from Resources when none exists, and renamed so the Find calls
		// by name in LoadScene and here can see it.
		if (sceneToLoad == (int)SCENE_ID.SCREEN_MAIN_MENU) {
			GameObject gameObj = GameObject.Find ("LetterSplash");
			if (gameObj == null) {
				gameObj = Instantiate (Resources.Load ("LetterSplash")) as GameObject;
				if (gameObj != null) {
					gameObj.name = "LetterSplash";
				}
			}
			
		}
	}

	public int GetCurrentScene() {
		return currentScene;
	}

	public int GetPreviousScene() {
		return previousScene;
	}

	public int GetPreviousMainMenuScreen() {
		return previousMainMenuScreen;
	}
	public void SetPreviousMainMenuScreen(int mainMenuScreen) {
		previousMainMenuScreen = mainMenuScreen;
	}

	/// <summary>
	/// Called when a stage is won; the flag is read and cleared on the next return from the game to
	/// the main menu.
	/// </summary>
	public void SetBeatStageOnExit() {
		//set to false on Main Menu
		beatStage = true;		

		if (isPuzzleDay()) {
			SetPuzzleDayBeat(true);
		}
	}
	/// <summary>
	/// Tells the StageSelect view to animate the button of currentStage, passing whether that stage
	/// was just won, then clears beatStage so a later return without a win passes false. The daily
	/// puzzle skips this and leaves beatStage as it is.
	/// </summary>
	private void Handle_BeatStageOnReturn() {
		
		//Do nothing for puzzle of day, will always win
		if (group_isPuzzleofDay)
			return;
		
		GameObject gameObject_StageSelectView = GameObject.FindGameObjectWithTag ("StageSelectView");
		if (gameObject_StageSelectView == null) {
			print ("***** gameObject_StageSelectView COULD NOT BE FOUND!");
			return;
		}
		
		StageSelect stageSelectScript = gameObject_StageSelectView.GetComponent<StageSelect>();
		if (stageSelectScript == null) {
			print ("***** stageSelectScript COULD NOT BE FOUND!");
			return;
		}
		
		bool checkState = false;
		if (beatStage == true) {
			checkState = true;
		}
		
		stageSelectScript.AnimateWinForButton(currentStage, checkState);
		
		// RESET
		beatStage = false;
	}
	/// <summary>
	/// Adds a slot for a purchased group. An existing slot whose stageCount is 0 is removed and
	/// rebuilt, while a slot with stages keeps its progress untouched. Example: a save holding only
	/// group 0 buys group 1; 1 is not below 1, so a new group is appended at index 1. On the next
	/// launch UnlockPurchases calls this again; now 1 is below 2 and stageCount is above 0, so it
	/// returns.
	/// </summary>
	public void AddNewPurchasedGroup (int groupID) {

		//the unlocked group groups are false, always loaded new at the end.
		//check the locked group if it's not false, which means you have actually played it.
		if (groupID < getNumberOfGroupsUnlocked()) {
			//check the locked group.
			if (gameData.groupData[groupID].stageCount == 0) {
				//remove since there's a new group
				gameData.groupData.RemoveAt(groupID);
			} else {
				// don't need to do anything if you have actually played the locked group.
				return;
			}
		}

		// The new group is appended, so its list index matches groupID only when every lower group
		// already has a slot; UnlockPurchases calls this in ascending order for that reason.
		GroupData groupInfo = new GroupData();
		groupInfo = AddNewGroup (groupID);		
		groupInfo.isBeat = false;
		gameData.groupData.Add (groupInfo);
		// Keeps one scroll slot per group; the list is still null during the first LoadGameData,
		// and LoadGame builds it afterwards.
		if (stageSelect_yPositions != null) stageSelect_yPositions.Add (1f);
		Save ();
	}



	/// <summary>
	/// Creates or truncates the main save file, fills gameData with defaults and writes it out.
	/// </summary>
	private void CreateNewSaveDataFile() {
		BinaryFormatter bf 			= 	new BinaryFormatter ();
		FileStream file 			= 	File.Create (Application.persistentDataPath + saveDataFileName);
		NewGameData ();
	
		bf.Serialize (file, gameData);
		file.Close ();
	}

	/// <summary>
	/// Builds default game data: the free groups, current version numbers, a locked editor, default
	/// options and every purchase flag false.
	/// </summary>
	private void NewGameData() {

		gameData 										= 	new GameData();
		gameData.groupCount 							= 	numberOFreeGroups;
		
		gameData.groupData 								= 	new List<GroupData> ();
		// Creates groups 0 through groupCount - 1 with AddNewGroup, all unlocked and with zeroed
		// stages.
		for (int i 										= 	0; i < gameData.groupCount; i++) 
		{
			gameData.groupData.Add(AddNewGroup(i));
		}
		
		gameData.version_num 							= 	Singleton.VERSION_NUM;
		gameData.version_decimal 						= 	Singleton.VERSION_DECIMAL;
		gameData.version_sub_decimal					= 	Singleton.VERSION_SUB_DECIMAL;
		gameData.isEditorUnlocked 						= 	false;

		gameData.gameOptions							= 	new GameOptions ();
		gameData.gameOptions.rateGame					= 	new RateGame();
		gameData.gameOptions.rateGame.gameIsRated 		= 	false;
		gameData.gameOptions.rateGame.neverAsk 			= 	false;
		gameData.gameOptions.rateGame.lastTimeAskedAt 	= 	0;
		// Must come after gameOptions is created a few lines above, because setAudioOn writes into
		// gameData.gameOptions.
		setAudioOn (true);
		
		//new for release 1.4
		gameData.gamePurchases							= 	new GamePurchases ();

		gameData.gamePurchases.removeAds				= 	false;

		//addition hints
		gameData.gamePurchases.addHint_1				= 	false;
		gameData.gamePurchases.addHint_2				= 	false;
		gameData.gamePurchases.addHint_3				= 	false;
		gameData.gamePurchases.addHint_4				= 	false;
		gameData.gamePurchases.addHint_5				= 	false;

		//hint + 5
		gameData.gamePurchases.hasUnlimitedHints		= 	false;

		//reveal answers
		gameData.gamePurchases.hasRevealAnswers			= 	false;
	
		//stages
		gameData.gamePurchases.hasAddLevels_1			= 	false;
		gameData.gamePurchases.hasAddLevels_2			= 	false;
		gameData.gamePurchases.hasAddLevels_3			= 	false;
		gameData.gamePurchases.hasAddLevels_4			= 	false;
		gameData.gamePurchases.hasAddLevels_5			= 	false;
		gameData.gamePurchases.hasAddLevels_6			= 	false;
		gameData.gamePurchases.hasAddLevels_7			= 	false;
		gameData.gamePurchases.hasAddLevels_8			= 	false;
		gameData.gamePurchases.hasAddLevels_9			= 	false;
		gameData.gamePurchases.hasAddLevels_10			= 	false;
		gameData.gamePurchases.hasAddLevels_11			= 	false;
		gameData.gamePurchases.hasAddLevels_12			= 	false;
		gameData.gamePurchases.hasAddLevels_13			= 	false;
		gameData.gamePurchases.hasAddLevels_14			= 	false;


	}

	/// <summary>
	/// Replaces every puzzle record in the first groupCount groups with a zeroed one and refreshes
	/// each stageCount from groupList; locked and isBeat flags are left as they are. Does nothing
	/// when no data is loaded.
	/// </summary>
	private void ResetPuzzleData() {
		if (gameData != null) {

			for (int i = 0; i < gameData.groupCount; i++) {
				GroupData newGroup = gameData.groupData [i];
				newGroup.stageCount = getGroupStageCount (i);
				
				newGroup.puzzleData = new PuzzleData[newGroup.stageCount];
				for (int j = 0; j < newGroup.stageCount; j++) {
					newGroup.puzzleData [j] = new PuzzleData ();
					newGroup.puzzleData [j].state = 0;
					newGroup.puzzleData [j].hints = 0;
					newGroup.puzzleData [j].answers = 0;
					newGroup.puzzleData [j].seconds = 0;
				}
			}
		}
	}

	/// <summary>
	/// Builds a slot for built-in group groupID with one zeroed PuzzleData per stage name in
	/// groupList, unlocked and not beaten.
	/// </summary>
	private GroupData AddNewGroup (int groupID) {
		GroupData groupInfo 					= 	new GroupData();		
		groupInfo.locked 						= 	false;
		groupInfo.isBeat						= 	false;								 //default - not beat yet
		groupInfo.stageCount 					= 	getGroupStageCount (groupID);
		groupInfo.puzzleData 					= 	new PuzzleData[groupInfo.stageCount];
		
		for (int j = 0; j < groupInfo.stageCount; j++) {
			groupInfo.puzzleData[j] 			= 	new PuzzleData ();		
			groupInfo.puzzleData[j].state 		= 	0;
			groupInfo.puzzleData[j].hints 		= 	0;
			groupInfo.puzzleData[j].answers 	= 	0;
			groupInfo.puzzleData[j].seconds		=	0;
			
		}
		
		return groupInfo;
	}

	/// <summary>
	/// Loads the three save files in turn, then builds the stage scroll list with groupData.Count +
	/// 1 entries, all 1f; three groups give four entries. The group list scroll position resets to
	/// 1.
	/// </summary>
	public void LoadGame() {
		LoadGameData ();
		
		LoadDailyPuzzleData ();
		
		LoadDownloadPuzzleData();

		stageSelect_yPositions 		= 	new ArrayList();
		for (int i = 0; i <= gameData.groupData.Count; i++) {
			stageSelect_yPositions.Add (1f);
		}

		groupSelect_yPositions 		= 	1;
	}
	
	/// <summary>
	/// After an existing file is read, the win statistics are recomputed, which may unlock the
	/// editor and save. UnlockPurchases then makes sure each purchased group has a slot, and
	/// groupCount is reset to the list length because AddNewPurchasedGroup changes the list without
	/// updating it.
	/// </summary>
	public void LoadGameData() {

		//check if there was a save data file, it it exists then load the info, otherwise create a new file
		if (File.Exists (Application.persistentDataPath + saveDataFileName)) {			
			BinaryFormatter bf 						= 	new BinaryFormatter ();
			FileStream file 						= 	File.Open (Application.persistentDataPath + saveDataFileName, FileMode.Open);
			gameData 								= 	(GameData)bf.Deserialize (file);

			file.Close ();
			
			//statistics
			CountGamesWon();
			CountPercentageWon();
		}
		else {
			print ("*** COULD NOT FIND DATA TO LOAD - CREATING NEW FILE");
			CreateNewSaveDataFile ();
		}

		UnlockPurchases ();
		
		gameData.groupCount = gameData.groupData.Count;
	}

	
	/// <summary>
	/// File.Create truncates any existing file, so each save rewrites the whole of gameData.
	/// </summary>
	public void Save() {
		BinaryFormatter bf 			= 	new BinaryFormatter ();
		FileStream file 			= 	File.Create (Application.persistentDataPath + saveDataFileName);
		
		bf.Serialize (file, gameData);
		file.Close ();				
	}

	/// <summary>
	/// The daily puzzle and downloads are handed to their own savers and the user group is not
	/// saved here. State rule: no hints and no answer bits means NEW, an answer byte of 255 means
	/// COMPLETED, anything else means IN_PROGRESS. Example: 2 hints with answers 0 gives
	/// IN_PROGRESS; answers 255 gives COMPLETED whatever the hint count.
	/// </summary>
	public void SaveCurrentPuzzleData(int hintsUsed, byte answerBits, float timeElapsed) {
		
		if (group_isUserFiles) {
			return;
		}
		
		if(group_isPuzzleofDay){
			SaveCurrentDailyPuzzleData(hintsUsed, answerBits, timeElapsed);
			return;
		}
		
		if(group_isDownloadFiles){
			SaveCurrentDownloadPuzzleData(hintsUsed, answerBits, timeElapsed);
			return;
		}
		
		GroupData groupInfo 			= 	gameData.groupData[currentGroup];
		PuzzleData puzzleInfo 			= 	groupInfo.puzzleData[currentStage];

		//fill data
		puzzleInfo.hints 				= 	hintsUsed;
		puzzleInfo.answers 				= 	answerBits;	
		puzzleInfo.seconds				=	timeElapsed;

		if (puzzleInfo.hints == 0 && puzzleInfo.answers == 0) {
			puzzleInfo.state			= 	(int)STAGE_STATE.NEW;
		}
		else if(puzzleInfo.answers == 255) {
			puzzleInfo.state			= 	(int)STAGE_STATE.COMPLETED;
		}
		else {
			puzzleInfo.state			= 	(int)STAGE_STATE.IN_PROGRESS;			
		}
		
		groupInfo.puzzleData[currentStage] 	= 	puzzleInfo;

		Save ();
	}

	/// <summary>
	/// Downloads read from puzzleInfoList at stageID; every other mode reads the current group's
	/// slot, so the caller must have a valid group selected.
	/// </summary>
	public int GetStageState (int stageID) {
		
		PuzzleData puzzleInfo;
		
		//Get PuzzleData manually
		if(group_isDownloadFiles){
			puzzleInfo = downloadPuzzleData.puzzleInfoList[stageID].puzzleData;
		}
		else{
			GroupData groupInfo 			= 	gameData.groupData[currentGroup];
			puzzleInfo 						= 	groupInfo.puzzleData[stageID];
		}
		
		return puzzleInfo.state;
	}

	/// <summary>
	/// Daily and download modes use their own records; a null record, such as no daily puzzle
	/// fetched yet, yields 0.
	/// </summary>
	public byte GetStageAnswerBits () {
		
		PuzzleData puzzleInfo = null;
		
		if (isPuzzleDay ()) {
			
			puzzleInfo = GetDailyPuzzleData();
			
		} else if (isDownloadGroup()) {
			
			puzzleInfo = GetDownloadPuzzleData();
			
		} else {

			GroupData groupInfo 			= 	gameData.groupData[currentGroup];
			puzzleInfo 						= 	groupInfo.puzzleData[currentStage];
		}

		if (puzzleInfo == null) {
			return 0;
		} else {
			return puzzleInfo.answers;
		}
	}
	
	/// <summary>
	/// Has no daily-puzzle branch: downloads index puzzleInfoList, every other mode indexes the
	/// current group's slot.
	/// </summary>
	public byte GetStageAnswerBits (int stageNumber) {
		
		PuzzleData puzzleInfo;
		
		//Get PuzzleData manually
		if(group_isDownloadFiles){
			puzzleInfo = downloadPuzzleData.puzzleInfoList[stageNumber].puzzleData;
		}
		else{
			GroupData groupInfo 			= 	gameData.groupData[currentGroup];
			puzzleInfo 						= 	groupInfo.puzzleData[stageNumber]; 
		}
		
		return puzzleInfo.answers;
	}

	/// <summary>
	/// Same source selection and null fallback as GetStageAnswerBits, returning the saved hint
	/// count.
	/// </summary>
	public int GetStageHintCount () {
		
		PuzzleData puzzleInfo = null;
		
		if (isPuzzleDay ()) {
			
			puzzleInfo = GetDailyPuzzleData();
			
		} else if (isDownloadGroup()) {
			
			puzzleInfo = GetDownloadPuzzleData();
			
		} else {
			
			GroupData groupInfo 			= 	gameData.groupData[currentGroup];
			puzzleInfo 						= 	groupInfo.puzzleData[currentStage];
		}
		if (puzzleInfo == null) {
			return 0;
		} else {
			return puzzleInfo.hints;
		}
	}

	/// <summary>
	/// Same source selection and null fallback as GetStageAnswerBits, returning the saved elapsed
	/// seconds.
	/// </summary>
	public float GetStageSeconds () {
		
		PuzzleData puzzleInfo = null;
		
		if (isPuzzleDay ()) {
			
			puzzleInfo = GetDailyPuzzleData();
			
		} else if (isDownloadGroup()) {
			puzzleInfo = GetDownloadPuzzleData();
			
		} else {
			
			GroupData groupInfo 			= 	gameData.groupData[currentGroup];
			puzzleInfo 						= 	groupInfo.puzzleData[currentStage];
		}
		
		if (puzzleInfo == null) {
			return 0;
		} else {
			return puzzleInfo.seconds;
		}
	}

	public int GetNumberOfWinsInGroup() {
		return GetNumberOfWinsInGroup (currentGroup);
	}

	/// <summary>
	/// Counts COMPLETED records among the group's first stageCount stages.
	/// </summary>
	public int GetNumberOfWinsInGroup(int groupID) {
		GroupData groupInfo = gameData.groupData[groupID];
		

		int gameCount = 0;
		for(int j = 0; j < groupInfo.stageCount; j++) {
			if(groupInfo.puzzleData[j].state == (int)STAGE_STATE.COMPLETED) {
				gameCount++;
			}
		}

		return gameCount;

	}

	/// <summary>
	/// A stage counts as played when it is COMPLETED or IN_PROGRESS; NEW stages are left out.
	/// </summary>
	public int GetNumberOfPlayedGamesInGroup(int groupID) {
		GroupData groupInfo = gameData.groupData[groupID];
		
		
		int gameCount = 0;
		for(int j = 0; j < groupInfo.stageCount; j++) {
			if(groupInfo.puzzleData[j].state == (int)STAGE_STATE.COMPLETED || groupInfo.puzzleData[j].state == (int)STAGE_STATE.IN_PROGRESS) {
				gameCount++;
			}
		}
		
		return gameCount;
		
	}

	/// <summary>
	/// Adds up completed stages over every group slot. Once the total reaches neededToUnlockEditor
	/// on a locked editor, and no unlock dialog is showing, it starts the dialog, marks the editor
	/// unlocked, recolors the "b_edit" button if it is in the scene and saves.
	/// </summary>
	private void CountGamesWon() {

		numOfGamesWon = 0;
		//do a wall check from each group
		for (int i = 0; i < gameData.groupData.Count; i++) {
			numOfGamesWon += GetNumberOfWinsInGroup(i);
		}

		//unlock editor
		if (!gameData.isEditorUnlocked) {
			if(numOfGamesWon >= neededToUnlockEditor) {
				//if dbIsOn is on already meaning there's a dialog already, do not run a new one.
				if(dbIsOn){
					return;
				}
				
				dbIsOn = true;
				StartCoroutine(UnlockEditor());				
				
				gameData.isEditorUnlocked = true;
				//update the button color, which change based on if unlocked or not
				GameObject gameObject_EditButton = GameObject.Find("b_edit");
				if(gameObject_EditButton != null) {
					gameObject_EditButton.GetComponent<EditButtonBehavior>().UnlockEditButton();
				}
				//save gameData
				Save();
			}
		}

		//only save it once
		if (!gameData.isEditorUnlocked) {
			if(numOfGamesWon >= neededToUnlockEditor) {
				gameData.isEditorUnlocked = true;
				Save();
			}
		}
	}
	
	/// <summary>
	/// Divides completed stages by the sum of stageCount over all groups; 10 wins out of 50 stages
	/// return 0.2.
	/// </summary>
	private float CountPercentageWon() {
		
		float countWon = 0;
		float countTotal = 0;
		
		for (int i = 0; i < gameData.groupData.Count; i++) {
			countWon += GetNumberOfWinsInGroup(i);
			countTotal += gameData.groupData[i].stageCount;
		}
		
		float percentWon = countWon / countTotal;
		return percentWon;
	}
	
	/// <summary>
	/// Clears progress of the built-in groups on disk; the daily and download files are not
	/// touched.
	/// </summary>
	public bool ResetGameData() {
		ResetPuzzleData ();
		Save ();
		return true;
	}

	//COROUTINES
	private IEnumerator UnlockEditor() {
		yield return new WaitForSeconds(1);
		GameObject canvas = GameObject.Find("Canvas");
		GameObject db = Instantiate(Resources.Load("Dialog Box")) as GameObject;
		db.transform.SetParent (canvas.transform, false);
		db.name = "Dialog Box - Editor Unlocked";
		db.GetComponent<DialogBoxScript> ().InitDialogBox("Editor Unlocked", "Congratulations! Puzzle Editor unlocked!\n\nNow you can create your own puzzles and challenge your friends.\n\nGo make some!!", "Fantastic!", null);
		db.GetComponent<DialogBoxScript> ().button_l.onClick.AddListener(delegate {
			dbIsOn = false;
		});
	}

	/// <summary>
	/// Maps a product id to purchase flags and saves once at the end; an unknown id changes nothing
	/// but still saves. Level packs are cumulative: id 3 sets level flag 1, and each id n from 9 to
	/// 21 sets flags 1 to n - 7, so 12 sets flags 1 to 5. Those cases call UnlockPurchases so the
	/// groups appear at once.
	/// </summary>
	public void SavePurchase(int productID) {
		switch (productID) {
		//remove ads
		case 4:
			gameData.gamePurchases.removeAds 			= true;
			break;
		case 0:
			gameData.gamePurchases.addHint_1 			= true;
			break;
		case 5:
			gameData.gamePurchases.addHint_2 			= true;
			break;
		case 6:
			gameData.gamePurchases.addHint_3 			= true;
			break;
		case 7:
			gameData.gamePurchases.addHint_4 			= true;
			break;
		case 8:
			gameData.gamePurchases.addHint_5 			= true;
			break;
		//hint + 5
		case 1:
			gameData.gamePurchases.hasUnlimitedHints 	= true;
			break;
		//reveal answers
		case 2:
			gameData.gamePurchases.hasRevealAnswers 		= true;
			break;

		//stages
		case 3:
			gameData.gamePurchases.hasAddLevels_1		= true;
			UnlockPurchases();
			break;
		case 9:
			gameData.gamePurchases.hasAddLevels_1		= true;
			gameData.gamePurchases.hasAddLevels_2		= true;
			UnlockPurchases();
			break;
		case 10:
			gameData.gamePurchases.hasAddLevels_1		= true;
			gameData.gamePurchases.hasAddLevels_2		= true;
			gameData.gamePurchases.hasAddLevels_3		= true;
			UnlockPurchases();
			break;
		case 11:
			gameData.gamePurchases.hasAddLevels_1		= true;
			gameData.gamePurchases.hasAddLevels_2		= true;
			gameData.gamePurchases.hasAddLevels_3		= true;
			gameData.gamePurchases.hasAddLevels_4		= true;
			UnlockPurchases();
			break;
		case 12:
			gameData.gamePurchases.hasAddLevels_1		= true;
			gameData.gamePurchases.hasAddLevels_2		= true;
			gameData.gamePurchases.hasAddLevels_3		= true;
			gameData.gamePurchases.hasAddLevels_4		= true;
			gameData.gamePurchases.hasAddLevels_5		= true;
			UnlockPurchases();
			break;
		case 13:
			gameData.gamePurchases.hasAddLevels_1		= true;
			gameData.gamePurchases.hasAddLevels_2		= true;
			gameData.gamePurchases.hasAddLevels_3		= true;
			gameData.gamePurchases.hasAddLevels_4		= true;
			gameData.gamePurchases.hasAddLevels_5		= true;
			gameData.gamePurchases.hasAddLevels_6		= true;
			UnlockPurchases();
			break;
		case 14:
			gameData.gamePurchases.hasAddLevels_1		= true;
			gameData.gamePurchases.hasAddLevels_2		= true;
			gameData.gamePurchases.hasAddLevels_3		= true;
			gameData.gamePurchases.hasAddLevels_4		= true;
			gameData.gamePurchases.hasAddLevels_5		= true;
			gameData.gamePurchases.hasAddLevels_6		= true;
			gameData.gamePurchases.hasAddLevels_7		= true;
			UnlockPurchases();
			break;
		case 15:
			gameData.gamePurchases.hasAddLevels_1		= true;
			gameData.gamePurchases.hasAddLevels_2		= true;
			gameData.gamePurchases.hasAddLevels_3		= true;
			gameData.gamePurchases.hasAddLevels_4		= true;
			gameData.gamePurchases.hasAddLevels_5		= true;
			gameData.gamePurchases.hasAddLevels_6		= true;
			gameData.gamePurchases.hasAddLevels_7		= true;
			gameData.gamePurchases.hasAddLevels_8		= true;
			UnlockPurchases();
			break;
		case 16:
			gameData.gamePurchases.hasAddLevels_1		= true;
			gameData.gamePurchases.hasAddLevels_2		= true;
			gameData.gamePurchases.hasAddLevels_3		= true;
			gameData.gamePurchases.hasAddLevels_4		= true;
			gameData.gamePurchases.hasAddLevels_5		= true;
			gameData.gamePurchases.hasAddLevels_6		= true;
			gameData.gamePurchases.hasAddLevels_7		= true;
			gameData.gamePurchases.hasAddLevels_8		= true;
			gameData.gamePurchases.hasAddLevels_9		= true;
			UnlockPurchases();
			break;
		case 17:
			gameData.gamePurchases.hasAddLevels_1		= true;
			gameData.gamePurchases.hasAddLevels_2		= true;
			gameData.gamePurchases.hasAddLevels_3		= true;
			gameData.gamePurchases.hasAddLevels_4		= true;
			gameData.gamePurchases.hasAddLevels_5		= true;
			gameData.gamePurchases.hasAddLevels_6		= true;
			gameData.gamePurchases.hasAddLevels_7		= true;
			gameData.gamePurchases.hasAddLevels_8		= true;
			gameData.gamePurchases.hasAddLevels_9		= true;
			gameData.gamePurchases.hasAddLevels_10		= true;
			UnlockPurchases();
			break;
		case 18:
			gameData.gamePurchases.hasAddLevels_1		= true;
			gameData.gamePurchases.hasAddLevels_2		= true;
			gameData.gamePurchases.hasAddLevels_3		= true;
			gameData.gamePurchases.hasAddLevels_4		= true;
			gameData.gamePurchases.hasAddLevels_5		= true;
			gameData.gamePurchases.hasAddLevels_6		= true;
			gameData.gamePurchases.hasAddLevels_7		= true;
			gameData.gamePurchases.hasAddLevels_8		= true;
			gameData.gamePurchases.hasAddLevels_9		= true;
			gameData.gamePurchases.hasAddLevels_10		= true;
			gameData.gamePurchases.hasAddLevels_11		= true;
			UnlockPurchases();
			break;
		case 19:
			gameData.gamePurchases.hasAddLevels_1		= true;
			gameData.gamePurchases.hasAddLevels_2		= true;
			gameData.gamePurchases.hasAddLevels_3		= true;
			gameData.gamePurchases.hasAddLevels_4		= true;
			gameData.gamePurchases.hasAddLevels_5		= true;
			gameData.gamePurchases.hasAddLevels_6		= true;
			gameData.gamePurchases.hasAddLevels_7		= true;
			gameData.gamePurchases.hasAddLevels_8		= true;
			gameData.gamePurchases.hasAddLevels_9		= true;
			gameData.gamePurchases.hasAddLevels_10		= true;
			gameData.gamePurchases.hasAddLevels_11		= true;
			gameData.gamePurchases.hasAddLevels_12		= true;
			UnlockPurchases();
			break;
		case 20:
			gameData.gamePurchases.hasAddLevels_1		= true;
			gameData.gamePurchases.hasAddLevels_2		= true;
			gameData.gamePurchases.hasAddLevels_3		= true;
			gameData.gamePurchases.hasAddLevels_4		= true;
			gameData.gamePurchases.hasAddLevels_5		= true;
			gameData.gamePurchases.hasAddLevels_6		= true;
			gameData.gamePurchases.hasAddLevels_7		= true;
			gameData.gamePurchases.hasAddLevels_8		= true;
			gameData.gamePurchases.hasAddLevels_9		= true;
			gameData.gamePurchases.hasAddLevels_10		= true;
			gameData.gamePurchases.hasAddLevels_11		= true;
			gameData.gamePurchases.hasAddLevels_12		= true;
			gameData.gamePurchases.hasAddLevels_13		= true;
			UnlockPurchases();
			break;
		case 21:
			gameData.gamePurchases.hasAddLevels_1		= true;
			gameData.gamePurchases.hasAddLevels_2		= true;
			gameData.gamePurchases.hasAddLevels_3		= true;
			gameData.gamePurchases.hasAddLevels_4		= true;
			gameData.gamePurchases.hasAddLevels_5		= true;
			gameData.gamePurchases.hasAddLevels_6		= true;
			gameData.gamePurchases.hasAddLevels_7		= true;
			gameData.gamePurchases.hasAddLevels_8		= true;
			gameData.gamePurchases.hasAddLevels_9		= true;
			gameData.gamePurchases.hasAddLevels_10	= true;
			gameData.gamePurchases.hasAddLevels_11	= true;
			gameData.gamePurchases.hasAddLevels_12	= true;
			gameData.gamePurchases.hasAddLevels_13	= true;
			gameData.gamePurchases.hasAddLevels_14	= true;
			UnlockPurchases();
			break;
		}
		
		Save ();
	}


	/// <summary>
	/// Copies state and hints, and keeps only the first byte BitConverter returns for the int
	/// answers, which is the low byte on little-endian hardware: an answers value of 255 stays 255.
	/// puzzleList must be no longer than the group's stage array. Nothing is saved here.
	/// </summary>
	public void UpdateVersion_iOS_Stages(int group, List<prev_PuzzleData> puzzleList) { 
				
		for (int i = 0; i < puzzleList.Count; i++) {
			gameData.groupData[group].puzzleData[i].state = puzzleList[i].puzzleState;
			gameData.groupData[group].puzzleData[i].hints = puzzleList[i].puzzleHints;
			byte[] answerBytes = new byte[4];
			answerBytes = BitConverter.GetBytes(puzzleList[i].puzzleAnswers);
			
			gameData.groupData[group].puzzleData[i].answers = answerBytes[0];
		}
	}
	
	/// <summary>
	/// Maps older purchase flags onto current ones: a version between 1.1 and 1.7 inclusive unlocks
	/// level flags 1 to 5, the first level pack also sets flags 6 to 8, and the second pack, only
	/// checked with the first, sets 9 to 11. UnlockPurchases then adds the groups; nothing is saved
	/// here.
	/// </summary>
	public void UpdateVersion_iOS(float version, bool purchased_Hints, bool purchased_Levels_01, bool purchased_Levels_02, bool purchased_fullVersion) {
		
		if (purchased_Hints) {
			gameData.gamePurchases.addHint_1 			= true;
		}
		
		if (purchased_fullVersion) {
			gameData.gamePurchases.removeAds 			= true;
		}
		
		//unlock the first 5 free groups
		if (version >= 1.1F && version <= 1.7F) {
			UnlockPreviousFreeGroups();
		}
		
		//if LEVELS PURCHASED, ADD in puzzle groups 6-8
		if (purchased_Levels_01) {
			UnlockPreviousFreeGroups();
			gameData.gamePurchases.hasAddLevels_6			= true;
			gameData.gamePurchases.hasAddLevels_7			= true;
			gameData.gamePurchases.hasAddLevels_8			= true;
			
			if (purchased_Levels_02) {
				UnlockPreviousFreeGroups();
				gameData.gamePurchases.hasAddLevels_9		= true;
				gameData.gamePurchases.hasAddLevels_10		= true;
				gameData.gamePurchases.hasAddLevels_11		= true;
			}
		}
		
		UnlockPurchases ();
	}
	
	/// <summary>
	/// Sets level flags 1 to 5 only; groups are added later when UnlockPurchases runs.
	/// </summary>
	private void UnlockPreviousFreeGroups() {
		gameData.gamePurchases.hasAddLevels_1			= true;
		gameData.gamePurchases.hasAddLevels_2			= true;
		gameData.gamePurchases.hasAddLevels_3			= true;
		gameData.gamePurchases.hasAddLevels_4			= true;
		gameData.gamePurchases.hasAddLevels_5			= true;
	}
	
	/// <summary>
	/// Overwrites the three flags in memory; they reach disk with the next Save.
	/// </summary>
	public void UpdateVersion_iOS_Settings(bool gamePlayed, bool editorUnlocked, bool editorVisited) {
		gameData.isGameVisited = gamePlayed;
		gameData.isEditorVisited = editorVisited;
		gameData.isEditorUnlocked = editorUnlocked;
	}

	/// <summary>
	/// Walks flags 1 to 14 in ascending order so each new group is appended after the ones below
	/// it. Repeated calls are harmless because AddNewPurchasedGroup leaves groups that already have
	/// stages untouched.
	/// </summary>
	private void UnlockPurchases() {


		if (gameData.gamePurchases.hasAddLevels_1) { AddNewPurchasedGroup(1); }
		if (gameData.gamePurchases.hasAddLevels_2) { AddNewPurchasedGroup(2); }
		if (gameData.gamePurchases.hasAddLevels_3) { AddNewPurchasedGroup(3); }
		if (gameData.gamePurchases.hasAddLevels_4) { AddNewPurchasedGroup(4); }
		if (gameData.gamePurchases.hasAddLevels_5) { AddNewPurchasedGroup(5); }
		if (gameData.gamePurchases.hasAddLevels_6) { AddNewPurchasedGroup(6); }
		if (gameData.gamePurchases.hasAddLevels_7) { AddNewPurchasedGroup(7); }
		if (gameData.gamePurchases.hasAddLevels_8) { AddNewPurchasedGroup(8); }
		if (gameData.gamePurchases.hasAddLevels_9) { AddNewPurchasedGroup(9); }
		if (gameData.gamePurchases.hasAddLevels_10) { AddNewPurchasedGroup(10); }
		if (gameData.gamePurchases.hasAddLevels_11) { AddNewPurchasedGroup(11); }
		if (gameData.gamePurchases.hasAddLevels_12) { AddNewPurchasedGroup(12); }
		if (gameData.gamePurchases.hasAddLevels_13) { AddNewPurchasedGroup(13); }
		if (gameData.gamePurchases.hasAddLevels_14) { AddNewPurchasedGroup(14); }
	}

	/// <summary>
	/// Creates or truncates the daily save file and writes a fresh structure holding the current
	/// year.
	/// </summary>
	private void CreateDailyPuzzleSaveData() {
		
		BinaryFormatter bf 			= 	new BinaryFormatter ();
		FileStream file 			= 	File.Create (Application.persistentDataPath + saveDailyDataFileName);
		NewDailyPuzzleGameData ();
		
		bf.Serialize (file, dailyPuzzleData);
		file.Close ();
	}
	
	/// <summary>
	/// Only the current year is built ahead of time; other years are added by DidGetDailyPuzzle
	/// when needed.
	/// </summary>
	private void NewDailyPuzzleGameData() {
		dailyPuzzleData 						= 	new DailyPuzzleData();
		dailyPuzzleData.dailyPuzzleButtonLocked				= false;
		dailyPuzzleData.yearData				=	new List<DailyPuzzle_YearData> ();
		
		int currentYear 						= 	System.DateTime.Now.Year;
		
		dailyPuzzleData.yearData.Add(CreateYearData(currentYear));
	}
	
	/// <summary>
	/// Months 1 to 12 are stored at list indices 0 to 11, which is why lookups use month - 1.
	/// </summary>
	private DailyPuzzle_YearData CreateYearData (int year) {
		
		DailyPuzzle_YearData yearData 			= 	new DailyPuzzle_YearData();
		yearData.year 							= 	year;
		yearData.monthData 						= 	new List<DailyPuzzle_MonthData> ();
		
		//1-12
		for (int i = 1; i <= 12; i++) {
			yearData.monthData.Add(CreateMonthData(i, year));
		}
		
		return yearData;
	}
	
	private DailyPuzzle_MonthData CreateMonthData (int month, int year) {
		
		DailyPuzzle_MonthData monthData 		= 	new DailyPuzzle_MonthData();
		monthData.month 						= 	month;
		
		//create days keys
		int daysInTheMonth 						= 	System.DateTime.DaysInMonth (year, month);
		monthData.dayData 						= 	new List<DailyPuzzle_DayData> ();
		
		//day 1 - total days
		for (int d = 1; d <= daysInTheMonth; d++) {
			monthData.dayData.Add(CreateDayData(d));
		}
		
		return monthData;
	}
	
	/// <summary>
	/// A day slot starts not obtained, with a zeroed record that reads as NEW.
	/// </summary>
	private DailyPuzzle_DayData CreateDayData(int day) {
		
		DailyPuzzle_DayData dayData 			= 	new DailyPuzzle_DayData();
		dayData.day 							= 	day;
		dayData.obtained 						= 	false;
		
		dayData.puzzleData 						= 	new PuzzleData ();
		dayData.puzzleData.state 				= 	0;
		dayData.puzzleData.hints 				= 	0;
		dayData.puzzleData.answers 				= 	0;
		dayData.puzzleData.seconds 				= 	0;
		
		return dayData;
	}
	
	/// <summary>
	/// Reads the daily file when it exists, otherwise creates a default one.
	/// </summary>
	public void LoadDailyPuzzleData() {
		//check if there was a save data file, it it exists then load the info, otherwise create a new file
		if (File.Exists (Application.persistentDataPath + saveDailyDataFileName)) {			
			BinaryFormatter bf 						= 	new BinaryFormatter ();
			FileStream file 						= 	File.Open (Application.persistentDataPath + saveDailyDataFileName, FileMode.Open);
			dailyPuzzleData 							= 	(DailyPuzzleData)bf.Deserialize (file);
			
			file.Close ();
		}
		else {
			print ("*** COULD NOT FIND DAILY DATA TO LOAD - CREATING NEW DAILY DATA FILE");
			CreateDailyPuzzleSaveData ();
		}
	}
	
	public void SaveDailyPuzzleData() {
		
		BinaryFormatter bf 			= 	new BinaryFormatter ();
		FileStream file 			= 	File.Create (Application.persistentDataPath + saveDailyDataFileName);
		
		bf.Serialize (file, dailyPuzzleData);
		file.Close ();
	}
	
	/// <summary>
	/// Looks up the day stamped by DidGetDailyPuzzle, applies the same NEW / COMPLETED /
	/// IN_PROGRESS rule as SaveCurrentPuzzleData and writes the daily file. If that year has no
	/// slot it logs and saves nothing.
	/// </summary>
	public void SaveCurrentDailyPuzzleData(int hintsUsed, byte answerBits, float timeElapsed) {
		
		//NO NEED TO CHECK if there is data for child, all is preinitialized, just save
		
		DailyPuzzle_DayData dayData = null;
		for (int i = 0; i < dailyPuzzleData.yearData.Count; i++) {
			DailyPuzzle_YearData yearData = dailyPuzzleData.yearData [i];
			if (dailyPuzzleLoadedDate_y == yearData.year) {

				dayData = yearData.monthData [dailyPuzzleLoadedDate_m - 1].dayData [dailyPuzzleLoadedDate_d - 1];
				break;
			}
		}
		
		if (dayData == null) {
			print ("***** ERR: DAILY PUZZLE DATA COULD NOT BE SAVED!");
			return;
		}
		
		PuzzleData pd 							= 	dayData.puzzleData;
		//fill data
		pd.hints 								= 	hintsUsed;
		pd.answers 								= 	answerBits;	
		pd.seconds								=	timeElapsed;
		
		if (pd.hints == 0 && pd.answers == 0) {
			pd.state							= 	(int)STAGE_STATE.NEW;
		}
		else if(pd.answers == 255) {
			pd.state							= 	(int)STAGE_STATE.COMPLETED;
		}
		else {
			pd.state							= 	(int)STAGE_STATE.IN_PROGRESS;			
		}
		
		//save now
		SaveDailyPuzzleData();
	}



	/// <summary>
	/// Checks today's local date against the stored slots; missing data is recreated and reported
	/// as false, and a year without a slot is also false.
	/// </summary>
	public bool IsDailyPuzzleDownloaded() {
		
		if (dailyPuzzleData == null) {
			CreateDailyPuzzleSaveData();
			return false;
		}
		
		int year 								= 	System.DateTime.Now.Year;
		int month 								= 	System.DateTime.Now.Month;
		int day 								= 	System.DateTime.Now.Day;
		
		
		DailyPuzzle_DayData dayData 			= 	null;
		
		//PULL DATA OUT TO SEE IF WE GOT IT ALREADY
		for (int i = 0; i < dailyPuzzleData.yearData.Count; i++) {
			
			DailyPuzzle_YearData yearData 		= 	dailyPuzzleData.yearData[i];
			if (year == yearData.year) {
				
				dayData = yearData.monthData[month - 1].dayData[day - 1];
				break;
			}
		}
		
		if (dayData == null) {
			return false;
		} 
		
		return dayData.obtained;
	}
	
	/// <summary>
	/// Adds a year slot when the given year has none, marks the day obtained, remembers the date
	/// for later saves and reads, and writes the daily file. Month and day must be 1-based valid
	/// dates for the lookups to land in range.
	/// </summary>
	public void DidGetDailyPuzzle(int year, int month, int day) {
		
		//check if device is cleared.
		if (dailyPuzzleData == null) {
			CreateDailyPuzzleSaveData();
		}
		
		//check if there's an entry for the year.
		bool yearFound 			= 	false;
		for (int i = 0; i < dailyPuzzleData.yearData.Count; i++) {
			
			DailyPuzzle_YearData yearData 		= 	dailyPuzzleData.yearData[i];
			if (year == yearData.year) {
				yearFound 						= 	true;
				break;
			}
		}


		//New year, add new entry
		if (!yearFound) {
			dailyPuzzleData.yearData.Add(CreateYearData(year));
			print ("+ creates a new year data slot");
		}
		
		
		//PULL DATA OUT TO SAVE AND MARK
		DailyPuzzle_DayData dayData 			= 	null;
		
		//search again, everything has a slot based on the create functions above.
		for (int i = 0; i < dailyPuzzleData.yearData.Count; i++) {
			
			DailyPuzzle_YearData yearData 		= 	dailyPuzzleData.yearData[i];
			if (year == yearData.year) {

				dayData = yearData.monthData[month - 1].dayData[day - 1];
				break;
			}
		}
		
		if (dayData == null) {
			print ("(***** COULD NOT FIND SLOT TO SAVE DATA!! - DAILY PUZZLE");
			return;
		}
		
		dayData.obtained 						= 	true;

		dailyPuzzleLoadedDate_y 					= 	year;
		dailyPuzzleLoadedDate_m 					= 	month;
		dailyPuzzleLoadedDate_d 					= 	day;
		
		SaveDailyPuzzleData ();
	}
	/// <summary>
	/// Returns 0, the NEW state, when no daily puzzle has been fetched this session or its slot is
	/// missing.
	/// </summary>
	public int GetDailyPuzzleState() {
		
		if (dailyPuzzleLoadedDate_y == 0 || dailyPuzzleLoadedDate_m == 0 || dailyPuzzleLoadedDate_d == 0) {
			return 0;
		}
	
		//NO NEED TO CHECK if there is data for child, all is preinitialized
		
		DailyPuzzle_DayData dayData = null;
		for (int i = 0; i < dailyPuzzleData.yearData.Count; i++) {
			DailyPuzzle_YearData yearData = dailyPuzzleData.yearData [i];
			if (dailyPuzzleLoadedDate_y == yearData.year) {
				
				dayData = yearData.monthData [dailyPuzzleLoadedDate_m - 1].dayData [dailyPuzzleLoadedDate_d - 1];
				break;
			}
		}
		
		if (dayData == null) {
			print ("(***** COULD NOT FIND SLOT TO SAVE DATA!! - DAILY PUZZLE");
			return 0;
		}
	
		return dayData.puzzleData.state;
	}

	/// <summary>
	/// Returns null when no daily puzzle is loaded; GetStageAnswerBits, GetStageHintCount and
	/// GetStageSeconds turn that null into 0.
	/// </summary>
	public PuzzleData GetDailyPuzzleData() {
		
		if (dailyPuzzleLoadedDate_y == 0 || dailyPuzzleLoadedDate_m == 0 || dailyPuzzleLoadedDate_d == 0) {
			print ("*****ERR: COULD NOT GET DAILY PUZZLE DATA!");
			return null;
		}
		
		//NO NEED TO CHECK if there is data for child, all is preinitialized
		
		DailyPuzzle_DayData dayData = null;
		for (int i = 0; i < dailyPuzzleData.yearData.Count; i++) {
			DailyPuzzle_YearData yearData = dailyPuzzleData.yearData [i];
			if (dailyPuzzleLoadedDate_y == yearData.year) {
				
				dayData = yearData.monthData [dailyPuzzleLoadedDate_m - 1].dayData [dailyPuzzleLoadedDate_d - 1];
				break;
			}
		}
		
		if (dayData == null) {
			print ("(***** COULD NOT FIND SLOT TO SAVE DATA!! - DAILY PUZZLE");
			return null;
		}
		
		return dayData.puzzleData;
	}

	/// <summary>
	/// Resets one day's record to NEW with zero hints, answers and seconds and saves; the obtained
	/// flag stays as it was.
	/// </summary>
	public void ResetDailyPuzzleData(int year, int month, int day) {
		
		if (year == 0 || month == 0 || day == 0) {
			print ("*****ERR: COULD NOT GET DAILY PUZZLE DATA!");
			return;
		}
		
		//NO NEED TO CHECK if there is data for child, all is preinitialized, just save
		
		DailyPuzzle_DayData dayData = null;
		for (int i = 0; i < dailyPuzzleData.yearData.Count; i++) {
			DailyPuzzle_YearData yearData = dailyPuzzleData.yearData [i];
			if (year == yearData.year) {
				
				dayData = yearData.monthData [month - 1].dayData [day - 1];
				break;
			}
		}
		
		if (dayData == null) {
			print ("(***** COULD NOT FIND SLOT TO SAVE DATA!! - DAILY PUZZLE");
			return;
		}
		
		
		dayData.puzzleData.hints 		= 	0;
		dayData.puzzleData.state 		= 	(int)STAGE_STATE.NEW;
		dayData.puzzleData.answers 		= 	0;
		dayData.puzzleData.seconds 		= 	0;
		
		SaveDailyPuzzleData ();
	}
	
	//Download Puzzle Functions ---------------------------------------

	private void CreateDownloadPuzzleSaveData() {
		
		BinaryFormatter bf 			= 	new BinaryFormatter ();
		FileStream file 			= 	File.Create (Application.persistentDataPath + saveDownloadDataFileName);
		NewDownloadPuzzleGameData ();
		
		bf.Serialize (file, downloadPuzzleData);
		file.Close ();
	}
	
	/// <summary>
	/// A single downloads group whose groupID is 9997, the same number setCurrentGroup uses for
	/// download mode. Its puzzleList stays null until the first puzzle is added, which is why
	/// several getters check for null.
	/// </summary>
	private void NewDownloadPuzzleGameData() {
		downloadPuzzleData 							= 	new DownloadPuzzleData();
		downloadPuzzleData.downloadPuzzleButtonLocked				= false;
		downloadPuzzleData.puzzleInfoList				=	new List<DownloadPuzzleInfo> ();
		downloadPuzzleData.puzzleContent				= 	new GameDataContent();
		
		
		downloadPuzzleData.puzzleContent.groupCount 	=	1;
		downloadPuzzleData.puzzleContent.groupList		=	new GroupDataContent[downloadPuzzleData.puzzleContent.groupCount];
		downloadPuzzleData.puzzleContent.groupList[0]	=	new GroupDataContent();
		downloadPuzzleData.puzzleContent.groupList[0].groupName	=	"Downloads";
		downloadPuzzleData.puzzleContent.groupList[0].groupID		=	9997;
		downloadPuzzleData.puzzleContent.groupList[0].puzzleCount	=	0;
		
	}
	
	public void LoadDownloadPuzzleData() {
		//check if there was a save data file, it it exists then load the info, otherwise create a new file
		if (File.Exists (Application.persistentDataPath + saveDownloadDataFileName)) {			
			BinaryFormatter bf 						= 	new BinaryFormatter ();
			FileStream file 						= 	File.Open (Application.persistentDataPath + saveDownloadDataFileName, FileMode.Open);
			downloadPuzzleData 							= 	(DownloadPuzzleData)bf.Deserialize (file);
			
			file.Close ();
		}
		else {
			print ("*** COULD NOT FIND DOWNLOAD DATA TO LOAD - CREATING NEW DOWNLOAD DATA FILE");
			CreateDownloadPuzzleSaveData ();
		}
		
	}
	
	public void SaveDownloadPuzzleData() {
		
		BinaryFormatter bf 			= 	new BinaryFormatter ();
		FileStream file 			= 	File.Create (Application.persistentDataPath + saveDownloadDataFileName);
		
		bf.Serialize (file, downloadPuzzleData);
		file.Close ();
	}
	
	/// <summary>
	/// Applies the same state rule as SaveCurrentPuzzleData to the record at currentStage in
	/// puzzleInfoList, which is kept parallel to puzzleList, then saves the download file.
	/// </summary>
	public void SaveCurrentDownloadPuzzleData(int hintsUsed, byte answerBits, float timeElapsed) {
		
		//NO NEED TO CHECK if there is data for child, all is preinitialized, just save
		
		PuzzleData pd 							= 	GetDownloadPuzzleData();
		//fill data
		pd.hints 								= 	hintsUsed;
		pd.answers 								= 	answerBits;	
		pd.seconds								=	timeElapsed;
		
		if (pd.hints == 0 && pd.answers == 0) {
			pd.state							= 	(int)STAGE_STATE.NEW;
		}
		else if(pd.answers == 255) {
			pd.state							= 	(int)STAGE_STATE.COMPLETED;
		}
		else {
			pd.state							= 	(int)STAGE_STATE.IN_PROGRESS;			
		}
		
		downloadPuzzleData.puzzleInfoList[currentStage].puzzleData = pd;

		//save now
		SaveDownloadPuzzleData();
	}
	
	
	
	/// <summary>
	/// currentStage must be a valid index into puzzleInfoList; there is no range check here or in
	/// the getter below.
	/// </summary>
	public int GetDownloadPuzzleState() {
		return downloadPuzzleData.puzzleInfoList[currentStage].puzzleData.state;
	}
	
	public PuzzleData GetDownloadPuzzleData() {
		return downloadPuzzleData.puzzleInfoList[currentStage].puzzleData;
	}

	public PuzzleDataContent getDownloadPuzzleDataContent(int stageID){
		
		if (downloadPuzzleData.puzzleContent.groupList[0].puzzleList == null) {
			return null;
		} else {
			return downloadPuzzleData.puzzleContent.groupList[0].puzzleList[stageID];
		}
	}
	
	//Converts txt file to Class format and saves it in downloadPuzzleData.puzzleContent
	public bool AddPuzzleToDownloadData(string filePath, string stageName) {
		
		bool puzzleContentAdded = false;
		
		if(downloadPuzzleData.puzzleContent == null){
			print ("***** ERROR: Could not load Download Puzzle Content");
			return false;
		}
		
		ReadFile readfile = new ReadFile ();
		PuzzleDataContent tempDataContent = readfile.LoadPuzzle_Serialize (filePath, stageName);
		
		if (tempDataContent == null) {
			print ("***** ERROR: Could not create Puzzle Content for Downloads");
			return false;
		}
		
		int lastIndex = downloadPuzzleData.puzzleContent.groupList[0].puzzleCount + 1;
		
		PuzzleDataContent[] tempArray = new PuzzleDataContent[lastIndex];
		//Populating new array
		for (int i = 0; i < downloadPuzzleData.puzzleContent.groupList[0].puzzleCount; i++) {
			tempArray [i] = downloadPuzzleData.puzzleContent.groupList[0].puzzleList [i];
		}
		tempArray [lastIndex - 1] = tempDataContent;
		
		//Assigning new array to Old array 
		downloadPuzzleData.puzzleContent.groupList[0].puzzleCount = lastIndex;
		downloadPuzzleData.puzzleContent.groupList[0].puzzleList = tempArray;

		//Delete the txt file once added
		File.Delete (filePath);
		
		puzzleContentAdded = true;
		
		if (puzzleContentAdded) {
			
			DownloadPuzzleInfo data = new DownloadPuzzleInfo ();
			PuzzleData pData = new PuzzleData();
			data.puzzleData = pData;
			
			downloadPuzzleData.puzzleInfoList.Add (data);
			
			SaveDownloadPuzzleData ();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Removes one puzzle from both parallel lists and resets puzzleCount from the new array
	/// length, then saves. Example: deleting index 1 of four moves entries 2 and 3 down to 1 and 2.
	/// </summary>
	public bool DeleteDownloadPuzzle(int stageNumber){
		
		if (downloadPuzzleData.puzzleContent.groupList [0].puzzleList [stageNumber] != null && downloadPuzzleData.puzzleInfoList [stageNumber] != null) {
			int tempCount = downloadPuzzleData.puzzleContent.groupList [0].puzzleList.Length;
			
			PuzzleDataContent[] newPuzzleArray = new PuzzleDataContent[tempCount - 1];
			int newArrayIndex = 0;
			
			for (int i=0; i<tempCount; i++) {
				if (i != stageNumber) {
					newPuzzleArray [newArrayIndex] = downloadPuzzleData.puzzleContent.groupList [0].puzzleList [i];
					
					newArrayIndex++;
				}
			}
			
			downloadPuzzleData.puzzleContent.groupList [0].puzzleList = newPuzzleArray;
			downloadPuzzleData.puzzleInfoList.RemoveAt(stageNumber);
			
			//Update the count with new array
			downloadPuzzleData.puzzleContent.groupList [0].puzzleCount = downloadPuzzleData.puzzleContent.groupList [0].puzzleList.Length;

			SaveDownloadPuzzleData ();
			return true;
		}
		
		return false;
		
	}
	/// <summary>
	/// Uses the array length, not puzzleCount; the two are kept equal by the add and delete
	/// methods.
	/// </summary>
	public int GetDownloadGroupCount() {

		if (downloadPuzzleData.puzzleContent.groupList[0].puzzleList == null) {
			return 0;
		} else {
			return downloadPuzzleData.puzzleContent.groupList[0].puzzleList.Length;
		}
	}
	
	/// <summary>
	/// Compares share codes case-insensitively with the invariant culture; it loops over
	/// puzzleInfoList's count and relies on that list being as long as puzzleList.
	/// </summary>
	public bool DoesDownloadRequestExist(string shareCode) {
		
		//CHECK IF SHARE CODE EXIST
		int count = downloadPuzzleData.puzzleInfoList.Count;
		
		for (int i = 0; i < count; i++) {
			PuzzleDataContent data = getDownloadPuzzleDataContent(i);
			if(data != null){
				if( data.shareCode.Equals(shareCode, System.StringComparison.InvariantCultureIgnoreCase) ){
					return true;
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Returns the stored file name with every ".txt" removed, or an empty string when no puzzles
	/// exist.
	/// </summary>
	public string GetDownloadStageName(int stageID){

		if (downloadPuzzleData.puzzleContent.groupList[0].puzzleList == null) {
			return string.Empty;
		} else {
			string tempFileName = downloadPuzzleData.puzzleContent.groupList[0].puzzleList[stageID].fileName;
			tempFileName = tempFileName.Replace(".txt",string.Empty);
			return tempFileName;
		}
	}
	
	/// <summary>
	/// Returns the stored author name, or an empty string when no puzzles exist.
	/// </summary>
	public string GetDownloadStageAuthor(int stageID){
		
		if (downloadPuzzleData.puzzleContent.groupList[0].puzzleList == null) {
			return string.Empty;
		} else {
			return downloadPuzzleData.puzzleContent.groupList[0].puzzleList[stageID].author;
		}
	}

	/// <summary>
	/// Logs each stored download file name with its index, going up to puzzleCount.
	/// </summary>
	private void PrintDownloadPuzzleDataFiles() {
		int tempCount = downloadPuzzleData.puzzleContent.groupList[0].puzzleCount;
		
		for (int j=0; j<tempCount; j++) {
			print ("~ " + j + ": " + downloadPuzzleData.puzzleContent.groupList[0].puzzleList[j].fileName);
		}
	}




}
