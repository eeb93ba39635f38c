/*
 * Lets the player fetch a user-submitted puzzle by typing a code. The add button starts a
 * coroutine that first asks StageInfo whether that code is already downloaded. If not, it posts
 * the code to a lookup script, takes the last slash-separated segment of the reply as a file name,
 * downloads that file into persistent storage and registers it with StageInfo. The isDownloading
 * flag is set when a search starts and cleared when the search ends in a duplicate, a lookup
 * failure, a network error or a saved download; it gates button presses and the per-frame
 * add-button check. The component also toggles per-stage delete buttons and shows or hides a
 * description board according to StageInfo's downloaded-group count.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class SearchPuzzle : MonoBehaviour 
{
	
	public InputField if_searchInputField;
	public Text t_searchCode;
	public GameObject gameObject_addButton;
	public GameObject gameObject_delButton;
	public GameObject gameObject_descriptionBoard;
	public Button 		b_helpButton;

	/// <summary>
	/// Spinner shown while a search runs; SearchRequestedPuzzle gives it a ParticleRotate component
	/// if it lacks one.
	/// </summary>
	public Image 		img_spinner;
	public AudioSource	a_tap;
	public Text 		t_searchInfo;				/* for displaying info on searching for puzzle */
	public Sprite 		img_button_error;
	
	/// <summary>
	/// Lookup endpoint that receives the code in a FOLDER form field; its reply is treated as
	/// "failed" or as a slash-separated path whose last segment is the file name.
	/// </summary>
	private string 		findPuzzleURL 		= "http://www.puzzlehost.example/clueWord/getPuzzleName.php";
	/// <summary>
	/// Base of the download URL; the code is appended as a folder, then the file name, and all
	/// spaces, including the one in this base, are escaped as %20.
	/// </summary>
	private string 		downloadPuzzleURL 	= "http://www.puzzlehost.example/clueWord/User Submit/download/";
	
	// color variables
	private Color infoBoxColor_original;
	/// <summary>
	/// Light red tint for the "already exists" message; the not-found message uses its own stronger
	/// red.
	/// </summary>
	private Color infoBoxColor_error;
	/// <summary>
	/// Color_Add and Color_Del are captured in Awake so the buttons return to their scene colors
	/// after being greyed out with Color_Disabled.
	/// </summary>
	private Color Color_Add;
	private Color Color_Del;
	private Color Color_Disabled;
	/// <summary>
	/// True from the start of a search until it ends; while set, Update and buttonPressedAction do
	/// nothing.
	/// </summary>
	private bool isDownloading;
	private bool didDownload;
	/// <summary>
	/// deleteButton is the requested delete mode, flipped on each toggle; deleteButtonsEnabled is
	/// the mode actually applied, which lets EnableDeleteButtons ignore a request matching it.
	/// </summary>
	private bool deleteButton;
	private bool deleteButtonsEnabled;
	
	void Awake ()
	{
		if(!if_searchInputField)
		{
			print("***** COULD NOT FIND t_searchCode");
		}

		if(!t_searchCode)
		{
			print("***** COULD NOT FIND t_searchCode");
		}

		if(!b_helpButton)
		{
			print("***** COULD NOT FIND b_helpButton");
		}

		if(!gameObject_addButton)
		{
			print("***** COULD NOT FIND gameObject_addButton");
		}

		if(!gameObject_delButton)
		{
			print("***** COULD NOT FIND gameObject_delButton");
		}

		if(!t_searchInfo)
		{
			print("***** COULD NOT FIND t_searchInfo");
		}

		if(!img_spinner)
		{
			print("***** COULD NOT FIND img_spinner");
		}

		if(!a_tap)
		{
			print("***** a_tap NOT SET!!!");
		}

		// initializations
		t_searchInfo.gameObject.SetActive(false);
		infoBoxColor_original = Color.white;
		infoBoxColor_error = new Color(1.0f, 0.7647059f, 0.7647059f);
		// Colors are read from the buttons as configured in the scene, so EnableButton_Add and
		// EnableButton_Del restore exactly these.
		Color_Add = gameObject_addButton.GetComponent<Button>().image.color;
		Color_Del = gameObject_delButton.GetComponent<Button>().image.color;
		Color_Disabled = Color.gray;
	}

	/// <summary>
	/// Shows the description board only when StageInfo reports no downloaded groups; otherwise
	/// hides it at once.
	/// </summary>
	void Start ()
	{
		GameObject StageInfoLoader = GameObject.Find("LoadStageInfo");
		
		if(StageInfoLoader == null)
		{
			print("*** NO LoadStageInfo GAME OBJECT FOUND!");
			return;
		}

		int val = StageInfoLoader.GetComponent<StageInfo>().GetDownloadGroupCount();

		// no downloaded puzzles->show description board
		if(val == 0)
		{
			StartCoroutine(EnableDescriptionBillboard());
		}
		else
		{
			this.gameObject_descriptionBoard.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// During a download or in delete mode those flows own the add button's state, so the
		// length check below must not override it.
		if(isDownloading == true || deleteButtonsEnabled == true)
		{
			return;
		}

		if(t_searchCode)
		{
			// Codes shorter than six characters keep the add button disabled: "AB12C" (5) disables
			// it, while "AB12CD" (6) enables it.
			if(t_searchCode.text.Length < 6)
			{
				EnableButton_Add(false);
			}
			else
			{
				EnableButton_Add(true);
			}
		}
	}
	
	/// <summary>
	/// Called by UI buttons with an ID. 0 starts a search and 1 toggles delete mode; other IDs, and
	/// any press during a download, are ignored.
	/// </summary>
	public void buttonPressedAction(int buttonID)
	{
		// don't do anything if currently downloading
		if(isDownloading == true)
		{
			return;
		}

		switch(buttonID)
		{
			// add button
			case 0:
				SearchRequestedPuzzle();
				break;

			// del button
			case 1:
				deleteButton = !deleteButton;
				EnableDeleteButtons(deleteButton);
				break;

			default:
				break;
		}
	}
	
	/// <summary>
	/// Puts the UI into its busy state before the coroutine starts: the spinner turns, the info
	/// text reads "searching...", and the add button, delete button and input field are disabled.
	/// isDownloading is set so further presses are ignored.
	/// </summary>
	void SearchRequestedPuzzle()
	{
		// call up the spinner animation
		img_spinner.gameObject.SetActive(true);
		if(img_spinner.gameObject.GetComponent<ParticleRotate>() == null)
		{
			img_spinner.gameObject.AddComponent<ParticleRotate>();
		}
		img_spinner.gameObject.GetComponent<ParticleRotate>().speed = 10.0f;

		// change searching text
		t_searchInfo.gameObject.SetActive(true);
		t_searchInfo.text = "searching...";
		t_searchInfo.color = infoBoxColor_original;

		isDownloading = true;
		EnableButton_Del(false);
		a_tap.Play();
		EnableInteractions(false);
		
		// request file
		StartCoroutine(DownloadRequestedPuzzle());
	}
	
	/// <summary>
	/// Runs the search in stages: local duplicate check, server lookup, then file download, save
	/// and registration.
	/// </summary>
	IEnumerator DownloadRequestedPuzzle()
	{
		string result_find = string.Empty;
		// The code is read from the text component once, before any wait, and this value is used
		// for every later step.
		string folderName = t_searchCode.text;

		yield return new WaitForSeconds(0.15f);
		
		// first check to see if we already have downloaded this puzzle
		if(CheckRequestExists(folderName) == true)
		{
			t_searchInfo.text 			  = "Puzzle already exists.";
			t_searchInfo.color 			  = infoBoxColor_error;
			EnableButton_Add(true);
			if_searchInputField.interactable = true;
			img_spinner.gameObject.SetActive(false);
			if_searchInputField.text   = string.Empty;
			isDownloading 				  = false;
			EnableButton_Del(true);
			
			yield break;
		}

		// check for puzzle on the server
		WWWForm form = new WWWForm();
		form.AddField("FOLDER", folderName);
		
		WWW w = new WWW(this.findPuzzleURL, form);
		yield return w;
		
		result_find = w.text;

		// A transport error and a "failed" reply both re-enable the controls first. The error path
		// then shows a dialog, while the not-found path re-activates the info text that
		// EnableInteractions(true) just hid, so its message stays visible.
		if(result_find == "failed" || w.error != null)
		{
			EnableInteractions(true);
			
			if(w.error != null)
			{
				print(w.error);
				isDownloading = false;
				EnableButton_Del(true);
				StartCoroutine(Handle_NetworkError());
				yield break;
			}
			else
			{
				t_searchInfo.gameObject.SetActive(true);
				t_searchInfo.text = "Puzzle not found!";
				t_searchInfo.color = new Color(0.972549f, 0.3137255f, 0.3137255f);
				isDownloading = false;
				EnableButton_Del(true);
				yield break;
			}
		}

		// get the name of the file and print it out in debug mode
		string [] data = result_find.Split('/');
		string filename = data[data.Length-1];
		
		print(filename);
		
		t_searchInfo.text 			  = "Downloading...";
		t_searchInfo.color 			  = infoBoxColor_original;

		// begin downloading of the file
		string filename_url = this.downloadPuzzleURL + folderName + "/" + filename;
		// With code AB12CD and that file name, the request ends in "AB12CD/puzzle%20one.txt".
		filename_url = filename_url.Replace(" ", "%20");
		
		WWW downloadFile = new WWW(filename_url);
		yield return downloadFile;
		
		if(downloadFile.error != null)
		{
			print(downloadFile.error);
			EnableInteractions(true);
			isDownloading = false;
			EnableButton_Del(true);
			StartCoroutine(Handle_NetworkError());
			yield break;
		}

		// save the file
		string savePath = Application.persistentDataPath + "/" + filename;									
		File.WriteAllBytes (savePath, downloadFile.bytes);

		// save the file info
		SaveDownloadedPuzzle(savePath, filename);

		// refresh screen with new button
		bool reloadStatus = ReloadStageList();
		// ReloadStageList returns false only when the LoadStageInfo object is missing.
		if(reloadStatus == false)
		{
			yield break;
		}

		// enable delete button
		gameObject_delButton.SetActive(true);

		// enable all interactions
		EnableInteractions(true);
		if_searchInputField.text   = string.Empty;
		isDownloading 				  = false;
		EnableButton_Del(true);
	}

	/// <summary>
	/// With at least one downloaded group, this hides the board and rebuilds the stage select
	/// buttons; with none, it shows the board unless it is already visible. The work runs in
	/// coroutines, so true means only that LoadStageInfo was found.
	/// </summary>
	public bool ReloadStageList()
	{
		GameObject StageInfoLoader = GameObject.Find("LoadStageInfo");
		
		if(StageInfoLoader == null)
		{
			print("*** NO LoadStageInfo GAME OBJECT FOUND!");
			return false;
		}

		int val = StageInfoLoader.GetComponent<StageInfo>().GetDownloadGroupCount();

		// show downloaded puzzles? -> hide description board
		if(val > 0)
		{
			StartCoroutine(DisableDescriptionBillboard());
		}
		// no downloaded puzzles? -> show description board
		else if(val == 0)
		{
			if(this.gameObject_descriptionBoard.activeSelf == false)
			{
				StartCoroutine(EnableDescriptionBillboard());
			}
		}

		return true;
	}

	/// <summary>
	/// Hides the delete button immediately and shows the board 0.2 s later.
	/// </summary>
	IEnumerator EnableDescriptionBillboard()
	{
		// hide delete button
		this.gameObject_delButton.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		this.gameObject_descriptionBoard.SetActive(true);
	}
	
	/// <summary>
	/// Fires the board's "hide" trigger and waits 0.3 s before deactivating it, then asks
	/// StageSelect to rebuild its buttons; the rebuild also happens when the board was already
	/// hidden.
	/// </summary>
	IEnumerator DisableDescriptionBillboard()
	{
		if(this.gameObject_descriptionBoard.activeSelf == true)
		{
			this.gameObject_descriptionBoard.GetComponent<Animator>().SetTrigger("hide");
			yield return new WaitForSeconds(0.3f);
			this.gameObject_descriptionBoard.SetActive(false);
		}

		GameObject gameObject_StageSelect = GameObject.FindGameObjectWithTag("StageSelectView");
		
		if(gameObject_StageSelect == null)
		{
			print("*** NO STAGE SELECT OBJECT TO LOAD!");
			yield break;
		}

		StageSelect stageSelectScript = gameObject_StageSelect.GetComponent<StageSelect>();
		stageSelectScript.ReloadStageSelectButtons();
	}

	/// <summary>
	/// Flips delete mode so EnableDeleteButtons runs on the current buttons, reloads the list, and
	/// flips it back only if downloaded groups remain.
	/// </summary>
	public void ReloadStageList_EnableDelete()
	{
		deleteButton = !deleteButton;
		EnableDeleteButtons(deleteButton);

		ReloadStageList();

		GameObject StageInfoLoader = GameObject.Find("LoadStageInfo");
		
		if(StageInfoLoader == null)
		{
			print("*** NO LoadStageInfo GAME OBJECT FOUND!");
			return;
		}

		int val = StageInfoLoader.GetComponent<StageInfo>().GetDownloadGroupCount();

		// downloaded puzzles left? -> toggle the delete buttons back
		if(val > 0)
		{
			deleteButton = !deleteButton;
			EnableDeleteButtons(deleteButton);
		}
	}
	
	/// <summary>
	/// Passes the saved path and file name to StageInfo.AddPuzzleToDownloadData.
	/// </summary>
	void SaveDownloadedPuzzle(string savePath, string stageName)
	{
		// get StageInfo component
		GameObject StageInfoLoader = GameObject.Find("LoadStageInfo");
		StageInfo StageInfo = StageInfoLoader.GetComponent<StageInfo>();
		
		if(StageInfo == null)
		{
			print("*** COULD NOT GET STAGE INFO SCRIPT!");
		}
		
		StageInfo.AddPuzzleToDownloadData(savePath, stageName);
	}
	
	/// <summary>
	/// Single switch for the search controls: true enables the add button and input field and hides
	/// the spinner and info text, while false does the reverse.
	/// </summary>
	void EnableInteractions(bool flag)
	{
		EnableButton_Add(flag);
		if_searchInputField.interactable = flag;
		img_spinner.gameObject.SetActive(!flag);
		t_searchInfo.gameObject.SetActive(!flag);
	}

	/// <summary>
	/// Waits 0.125 s, then builds a one-button dialog from the "Dialog Box" resource under the
	/// parent of the stage select panel; no dialog appears if the panel is not found.
	/// </summary>
	IEnumerator Handle_NetworkError()
	{
		yield return new WaitForSeconds(0.125f);

		GameObject canvas = GameObject.Find("Panel_Stage Select");

		if(canvas == null)
		{
			print("***** COULD NOT FIND Panel_Stage Select!");
			yield break;
		}

		GameObject db = (GameObject)Instantiate(Resources.Load("Dialog Box"));
		db.transform.SetParent(canvas.transform.parent, false);
		db.name = "Dialog Box - Network Error";

		string title = "Network Error";
		
		db.GetComponent<DialogBoxScript>().InitDialogBox(title,
		                                                 "There appears to be an error. Try again later.",
		                                                 "Bummer!",
		                                                 null);
		db.GetComponent<DialogBoxScript>().AddImageToButton(true, img_button_error);
		
		db.GetComponent<DialogBoxScript>().button_l.onClick.AddListener(() =>
		{
			return;
		});
	}
	
	/// <summary>
	/// Asks StageInfo whether a download with this code is already recorded.
	/// </summary>
	bool CheckRequestExists(string folderName)
	{
		// get StageInfo component
		GameObject StageInfoLoader = GameObject.Find("LoadStageInfo");
		StageInfo StageInfo = StageInfoLoader.GetComponent<StageInfo>();
		
		if(StageInfo == null)
		{
			print("*** COULD NOT GET STAGE INFO SCRIPT!");
		}
		
		return StageInfo.DoesDownloadRequestExist(folderName);
	}
	
	/// <summary>
	/// Sets the add button's interactability and tint: its captured color when enabled, grey when
	/// disabled.
	/// </summary>
	void EnableButton_Add(bool flag)
	{
		Button button = gameObject_addButton.GetComponent<Button>();

		if(button == null)
		{
			print("***** no button found");
			return;
		}

		button.interactable = flag;
		
		if(flag == true)
		{
			button.image.color = Color_Add;
		}
		else
		{
			button.image.color = Color_Disabled;
		}
	}
	
	void EnableButton_Del(bool flag)
	{
		Button button = gameObject_delButton.GetComponent<Button>();
		
		if(button == null)
		{
			print("***** no button found");
			return;
		}

		button.interactable = flag;

		if(flag == true)
		{
			button.image.color = Color_Del;
		}
		else
		{
			button.image.color = Color_Disabled;
		}
	}
	
	/// <summary>
	/// Applies delete mode to every button tagged StageButtonDownload, but only when the mode
	/// changes. Entering delete mode disables the add button; leaving it re-enables the add button.
	/// </summary>
	public void EnableDeleteButtons(bool flag)
	{
		if(flag != deleteButtonsEnabled)
		{
			deleteButtonsEnabled = flag;
		}
		else
		{
			return;
		}
		
		GameObject [] buttons = GameObject.FindGameObjectsWithTag("StageButtonDownload");
		
		for(int i = 0 ; i < buttons.Length ; ++i)
		{
			StageButtonBehavior buttonScript = buttons[i].GetComponent<StageButtonBehavior>();
			
			// A tagged object without StageButtonBehavior ends the method, leaving later buttons
			// and the add button unchanged.
			if(buttonScript == null)
			{
				print("***** buttonScript NOT OBTAINED!!");
				return;
			}
			
			buttonScript.EnableDeleteButton(flag);
		}

		EnableButton_Add(!flag);
	}
	
	/// <summary>
	/// Upper-cases the input field text on each change, so the code is typed and sent in capitals.
	/// </summary>
	public void InputFieldValueChange()
	{
		if_searchInputField.text = if_searchInputField.text.ToUpper();
	}
}
