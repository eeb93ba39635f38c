/*
 * Loads one word puzzle and hands it to the game or editor views. The puzzle data is an id,
 * author, percentage, 14 letters with counts, 8 questions and 8 answers, a submitted flag and a
 * share code. StageInfo's current and previous scene and current group decide the source: an
 * editor text file on disk, a Resources text asset, a download or daily file, or binary data from
 * Resources or StageInfo. Start then shows an optional intro, sets up the question and letter bank
 * views, and restores progress. With isForPuzzleInfo set before Start, Start does nothing and the
 * LoadPuzzle_Serialize and LoadPuzzle_Editor(string) methods just parse a file into fields.
 * InitVariables must run before any parsing, because it allocates the arrays.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

public class ReadFile : MonoBehaviour {

	private	string fileName  = "puzzle-.txt";
	string id;
	string author;
	string percentage;
	/// <summary>
	/// Sized in InitVariables to 14 letters and counts and 8 questions and answers; ReadPuzzleFile
	/// writes by index into these arrays.
	/// </summary>
	string[] letter;
	string[] letterCount;
	string[] questions;
	string[] answers;
	bool isSubmitted;
	string shareCode;

	GameObject letterBankBG;

	float startTime;
    float elapsedTime;

	/// <summary>
	/// Progress value passed to the letter bank and to RevealAnswersForInCompletePuzzles; 0 for
	/// paths that keep no saved state.
	/// </summary>
	int puzzleState;

	bool isBlank;

	bool isEditor;
	bool isTestPuzzle;
	bool isUserPuzzle;
	bool isDailyPuzzle;
	bool isDownloadPuzzle;

	/// <summary>
	/// When true, Start skips all initialization, so the component only serves as a loader.
	/// </summary>
	bool isForPuzzleInfo;
	public GameObject gameObject_PuzzleIntro;

	StageInfo stageInfoScript;
	/// <summary>
	/// Filled only on the standard binary and download paths; on those paths the game views read
	/// from it rather than from the string fields.
	/// </summary>
	PuzzleDataContent puzzleDataContent;  // binary
	GameObject puzzleIntro;


	/// <summary>
	/// Snapshot taken when an already submitted puzzle is opened in the editor.
	/// </summary>
	PuzzleDataContent submissionCopy;


	string gameDataFileName  = "gameData.txt";

	public void Set_isForPuzzleInfo(){
		isForPuzzleInfo = true;
	}

	public void Set_filename( string name ){
		fileName = name;
	}
	

	/// <summary>
	/// Elapsed time is measured from Awake, and Update refreshes it each frame.
	/// </summary>
	void Awake() { 
		elapsedTime = 0f;
		startTime = Time.time;
	}
	
	
	void Start() {

		if (true == isForPuzzleInfo) {
			return;
		}

		InitVariables ();
		InitPuzzle ();
	}

	/// <summary>
	/// Resets all puzzle fields and flags. If LoadStageInfo is missing, stageInfoScript stays
	/// unset, and Load then uses its fixed fallback puzzle.
	/// </summary>
	public void InitVariables(){

		puzzleState = 0;
		letter = new string[14];
		letterCount = new string[14];
		questions = new string[8];
		answers = new string[8];
		isSubmitted = false;
		shareCode = string.Empty;
		isTestPuzzle = false;
		isUserPuzzle = false;
		isDailyPuzzle = false;
		isDownloadPuzzle = false;

		GameObject gameObject_StageInfo = GameObject.Find( "LoadStageInfo");

		if (gameObject_StageInfo == null) {
			print( "**** NO LoadStageInfo GAME OBJECT FOUND!");
		} else {
			stageInfoScript = gameObject_StageInfo.GetComponent<StageInfo>();
			if( stageInfoScript == null ){
				print( "**** stageInfoScript NOT FOUND!");
			}
		}

	}

	/// <summary>
	/// Chooses the loader: the editor scene edits a file; arriving from the editor plays the test
	/// file; any other case plays a game puzzle.
	/// </summary>
	private void InitPuzzle(){

		int currentScene = stageInfoScript.GetCurrentScene ();

		if (currentScene == (int)StageInfo.SCENE_ID.SCREEN_EDITOR) { // editor scene
			LoadPuzzle_Editor ();
		} else {
			int previousScene = stageInfoScript.GetPreviousScene ();
			if (previousScene == (int)StageInfo.SCENE_ID.SCREEN_EDITOR) {  // if just submitted in the editor
				LoadPuzzle_GameFromEditor ();
			} else {
				LoadPuzzle_Game ();
			}
		}

		float delay = 0.0f;

		// instantiate intro screen
		if (true == stageInfoScript.isPuzzleDay () || true == stageInfoScript.isDownloadGroup ()) {
			puzzleIntro = Instantiate (gameObject_PuzzleIntro) as GameObject;

			string puzzleTitle = "Daily Puzzle";

			// Temporary instance used only to read the date, then destroyed.
			GroupButton_PuzzleOfDay puzzleOfDay = new GroupButton_PuzzleOfDay();
			string puzzledate = puzzleOfDay.GetDate();
			Destroy( puzzleOfDay );

			// Download puzzles use their id as the title and show no date.
			if (true == stageInfoScript.isDownloadGroup ()) {
				puzzleTitle = id;
				puzzledate = null;
			}

			puzzleIntro.GetComponent<PuzzleIntro>().SetAuthor( author, puzzleTitle, puzzledate );

			delay = 2.5f;
		}

		StartCoroutine( InitGame( delay ) );
	}


	/// <summary>
	/// Order matters: LetterBankView_Game sets puzzleState for standard and download puzzles, and
	/// ResumePastGame reads it afterward.
	/// </summary>
	IEnumerator InitGame( float delay ) {
		
		yield return new WaitForSeconds(delay);

		if (null != puzzleIntro) {
			puzzleIntro.GetComponent<Animator> ().SetTrigger ("exit");
		}
		InitQuestionsView();
		InitLetterBankView();
		ResumePastGame();
	}
	
	
	/// <summary>
	/// The checks run in order user, daily, download, standard. The first two parse text through
	/// Load. The last two copy fields from a PuzzleDataContent, and these fields share its arrays.
	/// </summary>
	void LoadPuzzle_Game(){
		// load user puzzles
		if (true == stageInfoScript.isUserGroup ()) {
			Load(Application.dataPath + "/Resources/Puzzles/" + fileName);
			return;
		}
	
		// load daily puzzles
		if (true == stageInfoScript.isPuzzleDay()) {
			string fileName = stageInfoScript.getPuzzleDayFilePath();
			Load( fileName );
			return;
		}

		// load download file
		if (true == stageInfoScript.isDownloadGroup()) {
			puzzleDataContent = GetPuzzleDataContent_Download( stageInfoScript.getCurrentStageNumber() );
		} else {
			// load standard game puzzles
			puzzleDataContent = GetPuzzleDataContent( stageInfoScript.getCurrentGroup(), stageInfoScript.getCurrentStageNumber() );
		}

		id = puzzleDataContent.id;
		author = puzzleDataContent.author;
		percentage = puzzleDataContent.percentage;
		
		letter = puzzleDataContent.letter;
		letterCount = puzzleDataContent.letterCount;
		questions = puzzleDataContent.questions;
		answers = puzzleDataContent.answers;
		isSubmitted = puzzleDataContent.isSubmitted;
		shareCode = puzzleDataContent.shareCode;


	}
	
	/// <summary>
	/// Builds &lt;editor folder&gt;/&lt;puzzle name&gt;.txt and parses it as a test puzzle, which
	/// ResumePastGame skips.
	/// </summary>
	void LoadPuzzle_GameFromEditor(){
		
		isTestPuzzle = true;
		string path = EditorVariables.GetPuzzleFilePath ();
		string fileNameToLoad = EditorVariables.GetPuzzleFilename ();
		string fullPath = path + "/" + fileNameToLoad + ".txt";
		
		string textToParse = string.Empty;
		using (StreamReader sr = new StreamReader(fullPath, System.Text.Encoding.UTF8)) {
			textToParse = sr.ReadToEnd ();
		}
		
		StringReader reader = new StringReader (textToParse);
		ReadPuzzleFile( reader );
	}
	
	
	/// <summary>
	/// With no filename or a "new" flag, parses the Resources template "Puzzles/puzzle blank". It
	/// then ensures an empty file exists at the editor path. Otherwise it parses the chosen file
	/// from the editor folder.
	/// </summary>
	void LoadPuzzle_Editor(){
		
		isEditor = true;
		string filename = EditorVariables.GetFilenameToLoad ();
		
		if (filename == string.Empty || EditorVariables.isFileToLoadNew ()) {
			
			// load blank template
			isBlank = true;
			fileName = "puzzle blank";
			string puzzlePath = "Puzzles/" + fileName;
			TextAsset bindata = (TextAsset)Resources.Load(puzzlePath, typeof(TextAsset));
			StringReader reader = new StringReader(bindata.text);
			ReadPuzzleFile( reader );
			
			
			fileName = filename; // editor filename
			string path = EditorVariables.GetPuzzleFilePath ();
			string fullPath = path + "/" + EditorVariables.GetPuzzleFilename();
			
			// ".txt" is added only if it appears nowhere in the path: "a" becomes "a.txt" and
			// "a.txt" stays as it is.
			if( !fullPath.Contains(".txt")){
				fullPath += ".txt";
			}
			
			// if file does not exist
			if( !File.Exists( fullPath ) ){
				print ("***** File does not exist - creating: " + fullPath );
				
				// create file
				FileStream fs = File.Create( fullPath );
				fs.Close();
			}
			
		} else {  // load selected file
			
			fileName = filename; // editor filename
			string path = EditorVariables.GetPuzzleFilePath ();
			string fullPath = path + "/" + filename;
			
			if( !fullPath.Contains(".txt")){
				fullPath += ".txt";
			}
			
			string textToParse = string.Empty;
			using (StreamReader sr = new StreamReader(fullPath, System.Text.Encoding.UTF8)) {
				textToParse = sr.ReadToEnd ();
			}
			
			StringReader reader = new StringReader (textToParse);
			ReadPuzzleFile( reader );
			
			// A submitted puzzle keeps a snapshot for later comparison via
			// Editor_GetSubmittedDataCopy.
			if (true == isSubmitted && true == isEditor) {
				Editor_CopyForResubmission();
			}
		}

	}
	
	/// <summary>
	/// The argument to Load is the stage name, but Load builds its path from StageInfo unless the
	/// group is a download group.
	/// </summary>
	public PuzzleDataContent LoadPuzzle_Serialize(){
		Set_isForPuzzleInfo();
		InitVariables ();

		string stageName = stageInfoScript.getCurrentStageName ();
		Load ( stageName );
		PuzzleDataContent p = FillPuzzleContent (stageName);
		
		return p;
	}
	
	/// <summary>
	/// filePath is used as the read path only when StageInfo reports a download group; other groups
	/// still resolve their path from StageInfo.
	/// </summary>
	public PuzzleDataContent LoadPuzzle_Serialize( string filePath, string stageName ){
		Set_isForPuzzleInfo();
		InitVariables ();
		
		Load ( filePath );
		PuzzleDataContent p = FillPuzzleContent (stageName);
		
		return p;
	}
	
	/// <summary>
	/// The new arrays are replaced by this component's own array references, so the result and this
	/// component share letter, count, question and answer arrays.
	/// </summary>
	private PuzzleDataContent FillPuzzleContent( string stageName ){
		// get information into the new class
		PuzzleDataContent p = new PuzzleDataContent();
		p.fileName = stageName;
		p.id = id;
		p.author = author;
		p.percentage = percentage;		

		p.letter = new string[ 14 ];
		p.letter = letter;
		p.letterCount = new string[ 14 ];
		p.letterCount = letterCount;
		p.questions = new string[ 8 ];
		p.questions = questions;
		p.answers = new string[ 8 ];
		p.answers = answers;
		p.isSubmitted = isSubmitted;
		p.shareCode = shareCode;

		return p;
	}
	
	/// <summary>
	/// Parses the named file from the editor folder with no ".txt" added, so the caller passes the
	/// full file name.
	/// </summary>
	public void LoadPuzzle_Editor( string fileDataToLoad ){
		
		InitVariables ();
		Set_isForPuzzleInfo();
		
		isEditor = true;
		fileName = fileDataToLoad;
		
		string path = EditorVariables.GetPuzzleFilePath ();
		string fullPath = path + "/" + fileName;
		
		string textToParse = string.Empty;
		using (StreamReader sr = new StreamReader(fullPath, System.Text.Encoding.UTF8)) {
			textToParse = sr.ReadToEnd ();
		}
		
		StringReader reader = new StringReader (textToParse);
		ReadPuzzleFile( reader );
	}
	
	/// <summary>
	/// If StageInfo is missing, it falls back to Resources "Puzzles/Group I/puzzle-2". Standard
	/// groups read Resources "Puzzles/&lt;group&gt;/&lt;stage&gt;" and get the saved stage state
	/// unless in info mode. User, daily and download groups set their flags, read a UTF-8 file and
	/// reset puzzleState to 0. User puzzles come from the editor folder, downloads from
	/// persistentDataPath/Downloads, and daily puzzles from StageInfo's path.
	/// </summary>
	void Load( string fileName ) {  // This is loading the file from the puzzle folders
		
		string fullName = string.Empty;
		
		string group = string.Empty;
		string filename = string.Empty;

		TextAsset bindata;
		StringReader reader;
		
		if (stageInfoScript == null) {

			print ("**** - TEMPORARILY SETTING TO: Group I");
			print ("**** - TEMPORARILY SETTING TO: puzzle-2");

			group = "Group I";
			filename = "puzzle-2";
			puzzleState = 0;
			fullName = "Puzzles/" + group + "/" + filename;
			
			bindata = (TextAsset) Resources.Load (fullName, typeof(TextAsset));

			reader = new StringReader (bindata.text);
		} else {

			group = stageInfoScript.getCurrentGroupName ();
			filename = stageInfoScript.getCurrentStageName ();

			// load standard game puzzles
			if (false == stageInfoScript.isUserGroup () && false == stageInfoScript.isPuzzleDay () && false == stageInfoScript.isDownloadGroup ()) {

				// bundling (isForPuzzleInfo) reads every group, bought or not: it keeps no play state
				puzzleState = isForPuzzleInfo ? 0 : stageInfoScript.GetStageState (stageInfoScript.getCurrentStageNumber ());
				fullName = "Puzzles/" + group + "/" + filename;
				bindata = (TextAsset)Resources.Load (fullName, typeof(TextAsset));
				reader = new StringReader (bindata.text);
			} else {

				// user or Puzzle Of The Day
				if (true == stageInfoScript.isUserGroup ()) {
					isUserPuzzle = true;
				}

				if (true == stageInfoScript.isPuzzleDay ()) {
					isDailyPuzzle = true;
				}

				if (true == stageInfoScript.isDownloadGroup ()) {
					isDownloadPuzzle = true;
				}

				string path;
				if (true == stageInfoScript.isUserGroup ()) {
					string puzzlePath = EditorVariables.GetPuzzleFilePath ();
					path = puzzlePath + "/" + filename;
				} else if (true == isDownloadPuzzle) {
					string downloadPath = Application.persistentDataPath + "/Downloads";
					path = downloadPath + "/" + filename;

					if (true == isForPuzzleInfo) {
						// In info mode the download path comes from the argument, which shadows
						// the fileName field here.
						path = fileName;
					}


				} else {
					path = stageInfoScript.getPuzzleDayFilePath ();
				}

				puzzleState = 0;
				string textToParse = string.Empty;
				using (StreamReader sr = new StreamReader(path, System.Text.Encoding.UTF8)) {
					textToParse = sr.ReadToEnd ();
				}

				reader = new StringReader (textToParse);
			}
		}

		ReadPuzzleFile( reader );
	}
	
	/// <summary>
	/// Each marker line is followed by its values: 28 lines of letter then count for the letter
	/// bank, 8 question lines and 8 answer lines. Lines that are not markers are skipped. Markers
	/// may come in any order, and a repeated marker overwrites earlier values. If the text ends
	/// early, ReadLine returns null, and null is what gets stored.
	/// </summary>
	void ReadPuzzleFile( StringReader reader ){
		
		// puzzle id
		string lineBeingRead;
		
		while ((lineBeingRead = reader.ReadLine()) != null) {
			
			if( lineBeingRead.Equals("#id#")) {
				id = reader.ReadLine();
			}
			
			if( lineBeingRead.Equals("#author#")) {
				author = reader.ReadLine();
			}
			
			if( lineBeingRead.Equals("#percentage#")) {
				percentage = reader.ReadLine();
			}
			
			if( lineBeingRead.Equals("#letter bank#")) {
				for(int i = 0; i < 14; i ++ ){
					letter[ i ] = reader.ReadLine();
					letterCount[ i ] = reader.ReadLine();
				}
			}
			
			if( lineBeingRead.Equals("#questions#")) {
				for(int i = 0; i < 8; i ++ ){
					questions[i] = reader.ReadLine();
				}
			}
			
			if( lineBeingRead.Equals("#answers#")) {
				for(int i = 0; i < 8; i ++ ){
					answers[i] = reader.ReadLine();
				}
			}
			
			if( lineBeingRead.Equals("#submitted#")) {
				
				string isSubmittedTemp = reader.ReadLine();
				
				// "YES" counts as 1; "0" gives false; any other non-numeric text, or a missing
				// line, makes int.Parse throw.
				if( isSubmittedTemp == "YES"){
					isSubmittedTemp = "1";
				}
				
				isSubmitted = ( 1 == int.Parse( isSubmittedTemp ) );
			}
			
			if( lineBeingRead.Equals("#folderID#")) {
				shareCode = reader.ReadLine();
			}
		}
	}
	
	
	/// <summary>
	/// The new name gets ".txt". The method returns false if the target exists or the old file is
	/// missing. On success, fileName becomes the bare new name and EditorVariables is updated; for
	/// example, "my" to "x" moves my.txt to x.txt.
	/// </summary>
	public bool RenamePuzzleFile( string newName ){
		
		string path = EditorVariables.GetPuzzleFilePath ();
		string fullPathOld = path + "/" + fileName;
		string fullPathNew = path + "/" + newName + ".txt";
		
		if( File.Exists( fullPathNew )){
			print ("**** COULD NOT RENAME FILE - " + fullPathNew + " already exists");
			return false;
		}
		
		if (!fullPathOld.Contains (".txt")) {
			fullPathOld += ".txt";
		}
		
		if (File.Exists (fullPathOld)) {
			fileName = newName;
			File.Move (fullPathOld, fullPathNew);
			EditorVariables.SetFilename (newName);
		} else {
			print("**** COULD NOT RENAME FILE" );
			return false;
		}
		return true;
	}
	
	
	/// <summary>
	/// Scalars are copied by value, but the arrays are the same instances as this component's
	/// fields.
	/// </summary>
	private void Editor_CopyForResubmission(){
		
		// create a copy of all data in case the player
		// submits a change after the puzzle has been submitted.
		submissionCopy = new PuzzleDataContent ();
		
		submissionCopy.fileName = fileName;
		submissionCopy.id = id;
		submissionCopy.author = author;
		submissionCopy.percentage = percentage;
		
		submissionCopy.letter = new string[ 14 ];
		submissionCopy.letter = letter;
		submissionCopy.letterCount = new string[ 14 ];
		submissionCopy.letterCount = letterCount;
		submissionCopy.questions = new string[ 8 ];
		submissionCopy.questions = questions;
		submissionCopy.answers = new string[ 8 ];
		submissionCopy.answers = answers;
		submissionCopy.isSubmitted = isSubmitted;
		submissionCopy.shareCode = shareCode;
	}

	public PuzzleDataContent Editor_GetSubmittedDataCopy(){
		return submissionCopy;
	}
	
	public bool IsPuzzleFromEditor(){
		return isEditor;
	}
	
	public bool IsPuzzleTestFileFromEditor(){
		return isTestPuzzle;
	}

	public bool IsPuzzleUserFile(){
		return isUserPuzzle;
	}
	
	public string GetID(){
		return id;
	}
	
	public string GetAuthor(){
		return author;
	}
	
	public string GetPercentage(){
		return percentage;
	}
	
	public bool GetIsSubmitted(){
		return isSubmitted;
	}
	
	public string GetShareCode(){
		return shareCode;
	}
	
	void Update() {
        elapsedTime = Time.time - startTime;
    }

	private void InitQuestionsView(){

		if (isEditor == true) {
			QuestionView_Editor();
		} else {
			QuestionView_Game();
		}
	}

	/// <summary>
	/// Text-parsed puzzles (test, user, daily) use the string fields. Standard and download
	/// puzzles, which never set those flags here, use puzzleDataContent.
	/// </summary>
	private void QuestionView_Game(){
		QuestionViewController questionView = gameObject.GetComponent<QuestionViewController> ();
		if (questionView == null) {
			print ("*** COULD NOT GET COMPONENT: QuestionViewController!");
		}
		// load standard game puzzles
		if (true == IsPuzzleTestFileFromEditor () ) {
			questionView.InitQuestionView (questions, answers);
		} else if (true == isUserPuzzle || true == isDailyPuzzle || true == isDownloadPuzzle) {
			questionView.InitQuestionView (questions, answers);
		} else {
			// binary
			questionView.InitQuestionView (puzzleDataContent.questions, puzzleDataContent.answers);
		}
	}

	private void QuestionView_Editor(){

		Editor_QuestionView questionView_Editor = gameObject.GetComponent<Editor_QuestionView> ();
		if (questionView_Editor == null) {
			print ("*** COULD NOT GET COMPONENT: Editor_QuestionView!");
		}
		questionView_Editor.InitQuestionView (questions, answers);
	}

	/// <summary>
	/// Passes the restored progress and the unlimited-hints setting so previously solved answers
	/// are shown again.
	/// </summary>
	private void ResumePastGame(){ // does not apply to editor
		if (isEditor == true || isTestPuzzle == true) {
			return;
		}

		QuestionViewController questionView = gameObject.GetComponent<QuestionViewController> ();
		if (questionView == null) {
			print ("*** COULD NOT GET COMPONENT: QuestionViewController!");
		}

		questionView.RevealAnswersForInCompletePuzzles( puzzleState, stageInfoScript.isUnlimitedHintsSet() );
	}

	private void InitLetterBankView(){
		if (isEditor == true) {
			LetterBankView_Editor();
		} else {
			LetterBankView_Game();
		}
	}

	/// <summary>
	/// Test and user puzzles start at state 0, and daily puzzles read their own saved state.
	/// Download and standard puzzles take their state from StageInfo and build from
	/// puzzleDataContent.
	/// </summary>
	private void LetterBankView_Game(){
		LetterBankController letterBankController = gameObject.GetComponent<LetterBankController> ();
		if (letterBankController == null) {
			print ("*** COULD NOT GET COMPONENT: LetterBankController!");
		}
		if (true == IsPuzzleTestFileFromEditor () || true == isUserPuzzle || true == isDailyPuzzle ) {
			puzzleState = 0;

			if( true == isDailyPuzzle ){
				puzzleState = stageInfoScript.GetDailyPuzzleState();
			}

			letterBankController.InitLetterBank (letter, letterCount, puzzleState);
		} else {
			if (true == stageInfoScript.isDownloadGroup ()) {
				isDownloadPuzzle = true;
				puzzleState = stageInfoScript.GetDownloadPuzzleState ();
			} else {
				puzzleState = stageInfoScript.GetStageState (stageInfoScript.getCurrentStageNumber ());
			}

			// for binary
			letterBankController.InitLetterBank (puzzleDataContent.letter, puzzleDataContent.letterCount, puzzleState); 
		}
	}

	/// <summary>
	/// The editor letter bank also receives author, percentage, file name, submitted flag and share
	/// code for editing.
	/// </summary>
	private void LetterBankView_Editor(){

		Editor_LetterBank editor_LetterBank = gameObject.GetComponent<Editor_LetterBank> ();
		if (editor_LetterBank == null) {
			print ("*** COULD NOT GET COMPONENT: Editor_LetterBank!");
		}
		editor_LetterBank.InitLetterBank (letter, letterCount, author, percentage, fileName, isSubmitted, shareCode);
	}

	/// <summary>
	/// Deserializes Resources "Puzzles/gameData" with BinaryFormatter; returns null when the asset
	/// is absent.
	/// </summary>
	private GameDataContent GetGameDataContent(){
		string path = "Puzzles/gameData";
		TextAsset bindata = (TextAsset)Resources.Load(path, typeof(TextAsset));
		if (bindata != null) {
			MemoryStream stream = new MemoryStream (bindata.bytes);
			GameDataContent gameData = new GameDataContent ();
			BinaryFormatter bf = new BinaryFormatter ();
			gameData = (GameDataContent)bf.Deserialize ( stream );
			
			return gameData;
		} 
		return null;
	}

	/// <summary>
	/// Returns null when no game data exists; a groupID outside the list throws.
	/// </summary>
	private GroupDataContent GetGroupDataContent( int groupID ){
		GameDataContent gameDataContent = GetGameDataContent ();
		if (null == gameDataContent) {
			print( "***** COULD NOT OBTAIN GROUP DATA!!");
			return null;
		}
		return gameDataContent.groupList [groupID];
	}

	/// <summary>
	/// A null group propagates as a null puzzle, and an out-of-range puzzleID throws.
	/// </summary>
	private PuzzleDataContent GetPuzzleDataContent( int groupID, int puzzleID ){
		GroupDataContent groupDataContent = GetGroupDataContent (groupID);
		if (null == groupDataContent) {
			print( "***** ERROR: NO GROUP DATA!!");
			return null;
		}
		return groupDataContent.puzzleList [puzzleID];
	}

	private PuzzleDataContent GetPuzzleDataContent_Download( int puzzleID ){
		return stageInfoScript.getDownloadPuzzleDataContent (puzzleID);
	}
	
}
