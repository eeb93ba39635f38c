using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class GroupButton_PuzzleOfDay : MonoBehaviour
{

	private StageInfo stageInfoScript;
	public static string folder = "/Daily Puzzles";

	// PUBLIC SCRIPT ELEMENTS
	public Animator animator;
	public Button groupButton;
	public Text t_groupButton_Label;
	public Text t_date_Label;
	public Text t_progress;
	public GameObject gamObj_New;
	public GameObject gamObj_InProgress;
	public GameObject gamObj_Complete;
	public AudioSource a_tap;
	public Image img_spinner;
	public Sprite img_button_error;
	public GameObject gamObj_Error;
	public GameObject gamObj_Canvas;
	
	// VICTORY ANIM
	public GameObject part_correctAnswer;
	public AudioClip a_star;
	
	// DYNAMIC VARIABLES
	private int buttonID = -1;
	private string fileSavedLocation = string.Empty;
	// NOTE: bitsum will only support 8 answers!
	// these values are bit-wise checked in GetPuzzleOfTheDayFilename() to determine
	// the state of the group button, ie: NEW, IN PROGRESS and COMPLETED
	private byte ANSWERED_1 = 0x001; // 00000001
	private byte ANSWERED_2 = 0x002; // 00000010
	private byte ANSWERED_3 = 0x004; // 00000100
	private byte ANSWERED_4 = 0x008; // 00001000
	private byte ANSWERED_5 = 0x010; // 00010000
	private byte ANSWERED_6 = 0x020; // 00100000
	private byte ANSWERED_7 = 0x040; // 01000000
	private byte ANSWERED_8 = 0x080; // 10000000
	
	// DOWNLOADING
	private string postDataURL = "http://www.wordgames.example/puzzles/clueWord/POTD/cw_potdCheck.php?";
	private bool error;
	
	private bool alreadyDownloaded;
	private bool shouldPlayVictoryAnim;


	private void Awake() 
	{
		// CHECK PUBLIC VARIABLES
		if (animator == null) {print ("***** animator NOT SET");}
		if (groupButton == null) {print ("***** groupButton NOT SET");}
		if (t_groupButton_Label == null) {print ("***** t_groupButton_Label NOT SET");}
		if (t_date_Label == null) {print ("***** t_date_Label NOT SET");}
		if (t_progress == null) {print ("***** t_progress NOT SET");}
		if (a_tap == null) {print ("***** a_tap NOT SET!!!");}
		if (gamObj_New == null) {print ("***** gamObj_New NOT SET!!!");}
		if (gamObj_Complete == null) {print ("***** gamObj_Complete NOT SET!!!");}
		if (gamObj_InProgress == null) {print ("***** gamObj_InProgress NOT SET!!!");}
		if (gamObj_Error == null) {print ("***** gamObj_Error NOT SET!!!");}
		if (gamObj_Canvas == null) {print ("***** gamObj_Canvas NOT SET!!!");}
		
		// GET THE STAGE INFO SCRIPT - HOLDS ALL GAME INFO
		GameObject gameManager = GameObject.Find("LoadStageInfo");
		stageInfoScript = gameManager.GetComponent<StageInfo>();
		if (stageInfoScript == null) {print ("*** COULD NOT GET STAGE INFO SCRIPT!");}

		// DON'T SHOW THE GROUP BUTTON
		// FOR THE PUZZLE OF THE DAY UNTIL THE
		// FIRST GAME IS WON
		if (stageInfoScript.getNumberOfGamesWon() < 1)
		{
			gameObject.SetActive(false);
			return;
		}

		gamObj_New.SetActive(false);
		gamObj_Complete.SetActive(false);
		gamObj_InProgress.SetActive(false);
		gamObj_Error.SetActive(false);
		t_progress.gameObject.SetActive(false);
		groupButton.interactable = false;
		
		InitButtonState();
	}
	
	private void Start()
	{
	}
	
	
	
	public void InitButtonState()
	{
		shouldPlayVictoryAnim = stageInfoScript.isPuzzleDayBeat();
		
		if (shouldPlayVictoryAnim) 
		{
			StartCoroutine(PlayVictoryAnim());
		}
		if (gameObject.activeSelf)
		{
			// save state of buttons (new, in progress, complete)
			StartCoroutine(GetPuzzleOfTheDayFilename());
		}
	}
	
	
	public void InitGroupButton(int id)
	{
		buttonID = id;
		t_groupButton_Label.text = "Daily Puzzle";
		t_date_Label.text = GetDate();
	}
	
	
	public string GetDate()
	{
		string currentYear = DateTime.Now.Year.ToString ();
		int currentMonth = DateTime.Now.Month;
		string currentDay = DateTime.Now.Day.ToString ();

		string monthNames = "month";
		switch (currentMonth)
		{
			case 1:	monthNames = "January";		break;
			case 2: monthNames = "February";	break;
			case 3: monthNames = "March";		break;
			case 4: monthNames = "April";		break;
			case 5: monthNames = "May";			break;
			case 6: monthNames = "June";		break;
			case 7: monthNames = "July";		break;
			case 8: monthNames = "August";		break;
			case 9: monthNames = "September";	break;
			case 10: monthNames = "October";	break;
			case 11: monthNames = "November";	break;
			case 12: monthNames = "December";	break;
			default: monthNames = currentMonth.ToString();	break;
		}

		string fullDate = monthNames + " " + currentDay + ", " + currentYear;
		return fullDate;
	}
	
	
	public void buttonPressedAction()
	{
		animator.SetTrigger("pressed");
		a_tap.Play();
		
		if (error)
		{
			StartCoroutine(Handle_NetworkError());
			return;
		}

		gamObj_Error.SetActive(false);
		t_progress.gameObject.SetActive(false);
		
		SaveScreenYPosition();
		LoadDailyPuzzle();
	}
	
	
	private void LoadDailyPuzzle()
	{
		stageInfoScript.setCurrentGroup(buttonID);
		
		if (alreadyDownloaded) 
		{	// puzzle already downloaded
			stageInfoScript.setPuzzleDayToLoad(fileSavedLocation);
			stageInfoScript.switchScene((int)StageInfo.SCENE_ID.SCREEN_GAME, 0);	// page 2
		}
		else 
		{	// get puzzle from the web
			DownloadGame(); 
		}
	}
	
	
	private void DownloadGame()
	{
		img_spinner.gameObject.SetActive(true);
		groupButton.interactable = false;
		
		if (gamObj_New != null)
		{
			gamObj_New.SetActive(false);
		}
		
		if (img_spinner.gameObject.GetComponent<ParticleRotate>() == null)
		{
			img_spinner.gameObject.AddComponent<ParticleRotate>();
		}
		img_spinner.gameObject.GetComponent<ParticleRotate>().speed = 10;
		
		t_groupButton_Label.text = "loading...";
		
		StartCoroutine(GetPuzzleList());
	}
	
	
	public void LoadStageSelect()
	{
		if (error)
		{
			return;
		}
		
		if (buttonID != -1) 
		{
			stageInfoScript.setCurrentGroup(buttonID);

			GameObject foundObj = GameObject.FindGameObjectWithTag("StageSelectView");
			
			if (foundObj == null)
			{
				print ("*** NO STAGE SELECT OBJECT TO LOAD!");
				return;
			}
			
			StageSelect stageSelect = foundObj.GetComponent<StageSelect>();
			stageSelect.LoadStageSelectButtons();
		}
		else
		{
			print ("*** SETTING A GROUP WITHOUT AN ID");
		}
	}
	
	
	
	// ***** PUZZLES FROM THE WEB *****
	private string GetPuzzleFolderName()
	{
		// DIRECTORY PATH
		string currentYear = DateTime.Now.Year.ToString ();
		string currentMonth = DateTime.Now.Month.ToString ("D2");
		string currentDay = DateTime.Now.Day.ToString ("D2");	// day of month "D2 means it will zero pad to a width of 2

		string filename = "POTD/" + currentYear + "/" + currentMonth + "/potd-" + currentYear + currentMonth + currentDay + ".txt";
		
		return filename;
	}

	
	private IEnumerator GetPuzzleList()
	{
		print ("+ get puzzle of the day list");
		
		string fileToGet = GetPuzzleFolderName();

		WWWForm form = new WWWForm();
		form.AddField ("FOLDER", fileToGet);
		
		WWW potd = new WWW(postDataURL, form);
		yield return potd;
		
		// get POTD list from server        
		print (potd.text);
		
		if (potd.error != null)
		{
			print (potd.error);
			error = true;
			
			if (DisplayErrorIcons())
			{
				StartCoroutine(Handle_NetworkError());
			}

			yield break;
		}

		string filename_url = "http://www.wordgames.example/puzzles/clueWord/" + fileToGet;
		WWW downloadFile = new WWW(filename_url);
		
		yield return downloadFile;
		
		if (downloadFile.error != null)
		{
			print (downloadFile.error);
			error = true;
			
			if (DisplayErrorIcons())
			{
				StartCoroutine(Handle_NetworkError());
			}

			yield break;
		}

		// SAVING
		// file system path to save puzzle files
		string folderPath = Application.persistentDataPath +  folder; // /Daily Puzzles
		
		// store puzzle folder on device (if downloaded for first time)
		if (!Directory.Exists(folderPath))
		{
			Directory.CreateDirectory(folderPath);
		}

		string[] data = filename_url.Split(new char[]{'/'});
		string filename = data[data.Length - 1];
		string s_year = data[6];
		folderPath = folderPath + "/" + s_year; // /Daily Puzzles/2015
		
		// need to break down the day files into os a foldering structure                          
		// /Daily Puzzles/2015/02/potd-20150218.txt      
		
		// store puzzle folder on device (if downloaded for first time)
		if (!Directory.Exists(folderPath))
		{
			Directory.CreateDirectory(folderPath);
		}
		
		string s_month = data[7];
		folderPath = folderPath + "/" + s_month; // /Daily Puzzles/2015/02
		
		// store puzzle folder on device (if downloaded for first time)
		if (!Directory.Exists(folderPath))
		{
			Directory.CreateDirectory(folderPath);
		}

		string savePath = folderPath + "/" + filename; // /Daily Puzzles/2015/02/potd-20150218.txt
		File.WriteAllBytes(savePath, downloadFile.bytes);
		
		string s_day = filename.Substring(11, 2);
		
		stageInfoScript.setPuzzleDayToLoad(savePath);
		stageInfoScript.DidGetDailyPuzzle(int.Parse(s_year), int.Parse(s_month), int.Parse(s_day));
		stageInfoScript.switchScene((int)StageInfo.SCENE_ID.SCREEN_GAME, 0);
	}
	
	
	private IEnumerator GetPuzzleOfTheDayFilename()
	{
		// check to see if file has been downloaded
		bool fileExists = false;
		
		// check if POTD server is reachable
		WWW potd = new WWW(postDataURL);
		yield return potd;
		
		if (potd.error != null)
		{
			print (potd.error);
			
			error = true;
			SetDailyPuzzleState((int)StageInfo.STAGE_STATE.NEW, 0);
		 	
		 	yield break;
		}
		else
		{
			error = false;
		}
		
		// split the puzzle name to folder format = yyyy/mm/dd
		char[] delim = new char[] { '/' };
		string[] data = GetPuzzleFolderName().Split(delim);
		
		// setup puzzle folder path
		string folderPath = Application.persistentDataPath + folder; // /Daily Puzzles
		
		// get filename
		string filename = data[data.Length - 1];
		
		// get year
		string s_year = data[data.Length - 3];
		folderPath = folderPath + "/" + s_year;	// /Daily Puzzles/2015
		
		// get month
		string s_month = data[data.Length - 2];
		folderPath = folderPath + "/" + s_month;	// /Daily Puzzles/2015/11
		
		// set path
		folderPath = folderPath + "/" + filename;	// /Daily Puzzles/2015/11/potd-20151125.txt
		
		// CHECK IF THE FILE HAS BEEN DOWNLOADED
		if (File.Exists(folderPath))
		{
			fileExists = true;
			fileSavedLocation = folderPath;
		}

		// reset state of the daily puzzle IF:
		// the save file does not exist but the puzzle is marked as downloaded
		alreadyDownloaded = stageInfoScript.IsDailyPuzzleDownloaded();		
		
		int puzzleState = (int)StageInfo.STAGE_STATE.NEW;
		int answerCount = 0;
		
		// get day of the month from filename
		string s_day = filename.Substring(11,2);

		if (alreadyDownloaded && fileExists) 
		{	// BASED UPON THE PROGRESS, SET THE STATE TO BE NEW, IN PROGRESS, COMPLETE
			// GET BITSUM
			stageInfoScript.DidGetDailyPuzzle(int.Parse(s_year), int.Parse(s_month), int.Parse(s_day));
			PuzzleData puzzleData = stageInfoScript.GetDailyPuzzleData();
			puzzleState = puzzleData.state;
			
			// if puzzle is not complete, check how many answers are solved
			if (puzzleState != (int)StageInfo.STAGE_STATE.COMPLETED)
			{
				
				byte answerBits = puzzleData.answers;
				
				byte[] answerMasks = { ANSWERED_1, 
									 ANSWERED_2, 
									 ANSWERED_3, 
									 ANSWERED_4, 
									 ANSWERED_5, 
									 ANSWERED_6, 
									 ANSWERED_7,
									 ANSWERED_8 };
				
				answerCount = 0;
				for (int i = 0; i <= 7; i++)
				{
					if ((answerBits & answerMasks[i]) == answerMasks[i])
					{
						answerCount++;
					}
				}
			}
			else
			{
				// puzzle complete
				answerCount = 8;
			}
		}

		if (!fileExists && alreadyDownloaded)
		{
			// PRE-RESET THE SAVE STATE TO NEW
			// do not set download to TRUE
			stageInfoScript.ResetDailyPuzzleData(int.Parse(s_year), int.Parse(s_month), int.Parse(s_day));
			alreadyDownloaded = false;
		}
		
		// SET STATE OF BUTTON
		SetDailyPuzzleState(puzzleState, answerCount);
	}
	
	
	private void SetDailyPuzzleState(int puzzleState, int answerCount)
	{
		if (DisplayErrorIcons())
		{
			return;
		}

		// hide error icon
		gamObj_Error.SetActive(false);
		
		switch (puzzleState)
		{
			case (int)StageInfo.STAGE_STATE.NEW:	// new
				gamObj_New.SetActive(true);
				gamObj_Complete.SetActive(false);
				gamObj_InProgress.SetActive(false);
				t_progress.gameObject.SetActive(false);
				break;
			
			case (int)StageInfo.STAGE_STATE.IN_PROGRESS:	// in progress
				gamObj_New.SetActive(false);
				gamObj_Complete.SetActive(false);
				gamObj_InProgress.gameObject.SetActive(true);
				t_progress.gameObject.SetActive(true);
				t_progress.text = answerCount + " / 8";
				break;
			
			case (int)StageInfo.STAGE_STATE.COMPLETED:	// complete
				gamObj_New.SetActive(false);
				gamObj_Complete.SetActive(true);
				gamObj_InProgress.gameObject.SetActive(false);
				t_progress.gameObject.SetActive(true);
				t_progress.text = "PERFECT";
				t_progress.color = new Color(0.9843137f, 0.7294118f, 0.27450982f, 1.0f);
				break;
		}
	}

	private bool DisplayErrorIcons()
	{
		groupButton.interactable = true;
		
		if (error)
		{
			gamObj_Error.SetActive(true);	// activate error icon
			t_progress.gameObject.SetActive(true);
			t_progress.text = "ERROR";
			t_groupButton_Label.text = "Daily Puzzle";
			
			gamObj_New.SetActive(false);
			gamObj_Complete.SetActive(false);
			gamObj_InProgress.SetActive(false);					
			img_spinner.gameObject.SetActive(false);
			
			return true;
		}
		
		return false;
	}
	
	private IEnumerator Handle_NetworkError()
	{
		yield return new WaitForSeconds(0.125f);
		
		GameObject db = (GameObject) Instantiate(Resources.Load("Dialog Box"));
		// set parent to canvas
		db.transform.SetParent(gamObj_Canvas.transform.parent, false);
		db.name = "Dialog Box - Network Error";
		
		string title = "Network Error";
		db.GetComponent<DialogBoxScript>().InitDialogBox(title, "There appears to be a network error. Try again later.", "Bummer!", null);
		db.GetComponent<DialogBoxScript>().AddImageToButton(true, img_button_error);
		db.GetComponent<DialogBoxScript>().button_l.onClick.AddListener(() => { 
			error = false;
		});
	}
	
	private void SaveScreenYPosition()
	{
		GameObject foundObj = GameObject.FindGameObjectWithTag("GroupSelectView");
		
		if (foundObj != null)
		{
			MenuGroupController cs = foundObj.GetComponent<MenuGroupController>();
			
			if (cs != null)
			{
				cs.SaveScrollRectPosition();	// new entries should be hidden already
			}
			else
			{
				print ("***** COULD NOT FIND MenuGroupController SCRIPT");
			}
		}
		else
		{
			print ("***** COULD NOT FIND GroupSelectView");
		}
	}

	
	// ----- VICTORY SCREEN -----
	
	IEnumerator PlayVictoryAnim()
	{
		if (animator == null)
		{
			print ("***** COULD NOT FIND animator");
			yield break;
		}
		
		yield return new WaitForSeconds(0.15f);
		gamObj_Complete.SetActive(true);
		groupButton.interactable = true;
		t_progress.gameObject.SetActive(true);
		t_progress.text = "PERFECT";
		t_progress.color = new Color(0.9843137f, 0.7294118f, 0.27450982f, 1.0f);
		
		animator.SetTrigger("win");		
		stageInfoScript.SetPuzzleDayBeat(false);
		
		// slight delay to dial up the pretty
		yield return new WaitForSeconds(0.05f);
		
		GameObject particles = Instantiate(part_correctAnswer) as GameObject;
		particles.transform.SetParent(gamObj_Complete.transform, false);
		
		a_tap.PlayOneShot(a_star);
	}
}
