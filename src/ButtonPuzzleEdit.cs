using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Text;
#if UNITY_ANDROID
using UnityEngine.Analytics;
#endif
#if UNITY_IOS
#endif
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 	Edit script for each Puzzle button, attached to the button prefab.
/// 	
/// 	This script handles information for the puzzle and edits it using
/// 	both data from the "EditSelectController" and the "EditNewButton"
/// 	scripts. This script is responsible for displaying the completion
/// 	percentage of the puzzle, displaying the 'Submit' button that
/// 	allows the player to submit their puzzle to Obverio, and more.
/// </summary>
/// <remarks>
///     See EditSelectController.cs and EditNewButton.cs.
/// </remarks>
public class ButtonPuzzleEdit : MonoBehaviour
{
    // Button Components
    public Text t_buttonName;
    public Text t_percentage;
    public Image img_percentage;
    public Button b_submit;
    public Button b_delete;
    public Button b_puzzleButton;
    public Button b_share;
    public Text t_shareCode; // number code to share user-generated content

    public Sprite img_button_submit;
    public Sprite img_button_cancel;

    public GameObject gameObject_percentage;
    public Text t_submit;
    public Sprite img_button_error;

    public Sprite img_button_share_ios;
    public Sprite img_button_share_android;

    // variables
    int id;
    string filename;
    bool deleteObject = false;
    float delay = 0.15f;

    EditSelectController editorSelectController;

    bool hasBeenSubmitted = false;

    // ------- PHP Variables
    public string postDataURL = "http://www.puzzlehost.example/clueWord/uploadTest.php";
    string createFolderURL = "http://www.puzzlehost.example/clueWord/folderCreate.php";
    string shareFolderURL = "http://www.puzzlehost.example/clueWord/shareFile.php";
    string shareFolderName = string.Empty;
    string result_folderCreate = "failed";
    static System.Random random = new System.Random();

    // ------- Monobehavior Methods
    void Awake () 
    {
        if(t_buttonName == null)
        {
            print("***** t_buttonName NOT SET!");
        }

        if(t_percentage == null)
        {
            print("***** t_percentage NOT SET!");
        }

        if(b_submit == null)
        {
            print("***** b_submit NOT SET!");
        }

        if(b_delete == null)
        {
            print("***** b_delete NOT SET!");
        }

        if(b_puzzleButton == null)
        {
            print("***** b_puzzleButton NOT SET!");
        }

        if(b_share == null)
        {
            print("***** b_share NOT SET!");
        }
    }

    void Start()
    {
        // find if the EditorSelect gameObject is set, if not set it
        GameObject gameObject_EditorSelect = GameObject.FindGameObjectWithTag("EditorSelect");

        if(gameObject_EditorSelect == null)
        {
            print("***** COULD NOT FIND gameObject_EditorSelect!");
            return;
        }

        editorSelectController = gameObject_EditorSelect.GetComponent<EditSelectController>();
    }

    /// <summary>
    /// 	Initialize the editor puzzle button.
    /// </summary>
    public void InitPuzzleEditButton(string puzzleFilename, string b_name, string b_percentage, bool isSubmitted, string shareCode)
    {
        filename = puzzleFilename;

        t_buttonName.text = b_name;
        t_percentage.text = b_percentage + "%";
        t_shareCode.text = shareCode;

        SetPercentage(b_percentage, isSubmitted, shareCode);

        PercentageColor(b_percentage);

        EnableDeleteButton(false);
    }

    void SetPercentage(string b_percentage, bool isSubmitted, string shareCode)
    {
        if(b_percentage == "100")
        {
            // destroy percentage as puzzle is already complete, because
            // we won't need this information anymore
            Destroy(t_percentage.gameObject);
            Destroy(gameObject_percentage);

            if(shareCode != string.Empty)
            {
                InitSubmitButton(isSubmitted);
            }
        }
        else
        {
            // destroy submit button as puzzle isn't complete, we don't need
            // that either
            Destroy(b_submit.gameObject);
        }
    }

    // -------- Button Logic

    public void buttonPressedAction()
    {
        // push puzzle name to editor variables so the editor loads
        // the current level
        EditorVariables.FileToLoad(filename, false);

        // save the screen position so when we 'GoBack' we load the editor from
        // the last spot we left off (as will be saved in the save file)
        editorSelectController.SaveScreenYPosition();

        StartCoroutine(LoadEditor());
    }

    IEnumerator LoadEditor()
    {
        yield return new WaitForSeconds(delay);

        GameObject stageInfo = GameObject.Find("LoadStageInfo");

        if(stageInfo == null)
        {
            print("*** NO LoadStageInfo GAME OBJECT FOUND!");
            yield break;
        }
        else    // load the editor
        {
            stageInfo.GetComponent<StageInfo>().switchScene((int)StageInfo.SCENE_ID.SCREEN_EDITOR, 2); // see StageInfo.cs for using this method
        }
    }

    void PercentageColor(string s_percentage)
    {
        // colors blended by the completion percentage
        Color color_start = new Color(255f / 255f, 103f / 255f, 78f / 255f);
        Color color_end = new Color (152f / 255f, 149f / 255f, 38f / 255f);

        // colors for an empty and a complete puzzle
        Color color_empty = new Color(255f / 255f, 90f / 255f, 121f / 255f);
        Color color_win = new Color (153f / 255f, 204f / 255f, 0f / 255f);
        Color saveColor;

        int percent = int.Parse(s_percentage);
        float perc = percent / 100f;

        saveColor = Color.Lerp(color_start, color_end, perc);
        
        if(percent == 0)
        {
            saveColor = color_empty;
        }
        else if(percent == 100)
        {
            saveColor = color_win;
        }
        
        t_percentage.color = saveColor;
    }

    // ------------------ Handle the SUBMIT Button...
    public void Handle_SubmitButton()
    {
        // if the puzzle hasn't been submitted...
        if(!hasBeenSubmitted)
        {
             // ask whether to submit the puzzle...
            Display_SubmitDialogBox();
        }
        else
        {
            StartCoroutine(Display_ShareDialogBox(0.125f));
        }
    }


    // This method will initiate a prompt box which asks the user
    // whether to submit the puzzle (Submit / Cancel)
    public void Display_SubmitDialogBox()
    {
        GameObject canvas = GameObject.Find("Canvas");

        GameObject db = (GameObject)Instantiate(Resources.Load("Dialog Box"));

        db.transform.SetParent(canvas.transform, false);
        
        db.name = "Dialog Box - Submit Stage";

        db.GetComponent<DialogBoxScript>().InitDialogBox("Submit Masterpiece", "Send your puzzle to Obverio?\n\nBy sending the file, you give Obverio permission to include this stage in future updates.", "Submit", "Cancel");
		
		db.GetComponent<DialogBoxScript>().button_l.onClick.AddListener(() => {
			SubmitStage();
		} );
        
        db.GetComponent<DialogBoxScript>().AddImageToButton(true, img_button_submit);
        
        db.GetComponent<DialogBoxScript>().AddImageToButton(false, img_button_cancel);
    }

    void SubmitStage()
    {
        // Android / iOS
        string savePath = EditorVariables.GetPuzzleFilePath();      // path to the puzzle itself
        string saveFilename = savePath + "/" + filename;            // add filename for puzzle
        
        if(File.Exists(saveFilename))
        {
            // create folder first...
            StartCoroutine(CreateShareFolder());

            // upload the actual file to Obverio to share...
            StartCoroutine(PostData(saveFilename, filename));
        }
        else
        {
            print("***** ERROR - COULD NOT FIND FILE: " + saveFilename);
        }
    }

    IEnumerator CreateUniqueFolderID()
    {
        shareFolderName = RandomString(6);                      // this will be the short code the user can type in to find a puzzle
        
        WWWForm form = new WWWForm();

        form.AddField("FOLDER", shareFolderName);

        WWW w = new WWW(createFolderURL, form);

        yield return w;

        result_folderCreate = w.text;   // 'success' if success...
    }

    IEnumerator CreateShareFolder()
    {
        // try to create a new folder. If the folder already exists
        // generate a new number and try again inside the 'CreateUniqueFolderID' method
        int attemptCount = 0;
        
        while(result_folderCreate != "success")
        {
            attemptCount++;

            yield return StartCoroutine(CreateUniqueFolderID());

            // no joy uploading to the server, or an answer other than 'failed' (the code is taken)...
            if(attemptCount >= 100 || (result_folderCreate != "success" && result_folderCreate != "failed"))
            {
                StartCoroutine(Handle_NetworkError());
                print("ERROR!");
                yield break;
            }
        }

        if(shareFolderName == string.Empty)
        {
            StartCoroutine(Handle_NetworkError());
            print("ERROR!");
            yield break;
        }

        
        print("folder: " + shareFolderName);

        // need to get share folder name to insert into the actual puzzle file (local machine)
        string savePath = EditorVariables.GetPuzzleFilePath();      // path to the puzzle itself
        string dataPath = savePath + "/" + filename;            // add filename for puzzle        
        
        // upload actual puzzle
        StartCoroutine(UploadPuzzleToShare(dataPath, filename, shareFolderName));
    }


    IEnumerator UploadPuzzleToShare(string dataPath, string fileName, string destination)
    {
        // this input field must be there in the resulting file...
        InsertShareFolderToFile();

        string path = "file://" + dataPath;

        // replace any spaces in URLs with %20 (space in HTTPS servers)
        path = path.Replace(" ", "%20");

        WWW dataFile = new WWW(path);

        yield return dataFile;

        if(dataFile.error == null)
        {
            ;   // do nothing
        }
        else
        {
            print(dataFile.error);
            yield break;
        }

        // Create a form object for sending the data 
        WWWForm postForm = new WWWForm();
        
        // the bytes array contains the puzzle file
        postForm.AddBinaryData("userfile", dataFile.bytes, fileName, "text/plain");

        postForm.AddField("destination", destination);
        
        // Create an upload object
        WWW upload = new WWW(shareFolderURL, postForm);
        
        // Wait until the upload is done
        yield return upload;

        b_puzzleButton.interactable = true;

        if(upload.error == null)
        {
            ;
        }
        else
        {
            StartCoroutine(Handle_NetworkError());
            print("- submit: uploading file FAILED");
            Debug.Log(upload.error);
        }
    }

    IEnumerator PostData(string dataPath, string fileName)
    {
        if(b_submit != null)
        {
            ColorBlock newColor = b_submit.colors;

            // set the disabled color of the submit button to black
            newColor.disabledColor = Color.black;
            
            b_submit.colors = newColor;
            b_submit.interactable = false;

            // change the text to let the player know something is happening
            t_submit.text = "...";
            b_puzzleButton.interactable = false;
        }
        

        // bytes to text...
        string path = "file://" + dataPath;

        // replace any spaces in URLs with %20 (space in HTTPS servers)
        path = path.Replace(" ", "%20");

        WWW dataFile = new WWW(path);

        yield return dataFile;

        if(dataFile.error == null)
        {
            ;   // do nothing
        }
        else
        {
            print(dataFile.error);
            
            b_puzzleButton.interactable = true;
            b_submit.interactable = true;

            // revert back to submit...
            t_submit.text = "Submit";

            yield break;
        }

        // Create a form object for sending the data 
        WWWForm postForm = new WWWForm();
        
        // the bytes array contains the puzzle file
        postForm.AddBinaryData("userfile", dataFile.bytes, fileName, "text/plain");
        
        // Create an upload object
        WWW upload = new WWW(postDataURL, postForm);
        
        // Wait until the upload is done
        yield return upload;

        b_puzzleButton.interactable = true;

        if(upload.error == null)
        {
            if(b_submit != null)
            {
                ColorBlock newColor = b_submit.colors;

                // turn the submit button green
                newColor.disabledColor = Color.green;
                newColor.normalColor = Color.green;
                newColor.pressedColor = Color.green;
                newColor.highlightedColor = Color.green;
                b_submit.colors = newColor;

                // show the share code on the button
                t_shareCode.text = t_submit.text = shareFolderName;
                t_submit.fontSize = 28;

                // save the file locally to say we submitted it.
                // store with the share code...
                InsertSubmitFlagToFile();

                // re-enable submit button as we want the player to share the puzzle!
                b_submit.interactable = true;
                b_share.gameObject.SetActive(true);

                // ask to share the puzzle!
                StartCoroutine(Display_ShareDialogBox(1f));
            }
        }
        else
        {
            b_submit.interactable = true;
            t_submit.text = "Submit";
            Debug.Log(upload.error);
        }
    }

    public static string RandomString(int length) 
    {
        string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        char[] stringChars = new char[length];

        for (int i = 0; i < stringChars.Length; i++) 
        {
            stringChars[i] = chars[random.Next(chars.Length)];
            
        }

        string finalString = new String(stringChars);

        return finalString;
    }
    

    void InitSubmitButton(bool isSubmitted)
    {
        hasBeenSubmitted = isSubmitted;

        b_share.gameObject.SetActive(hasBeenSubmitted);

        if(isSubmitted)
        {
            if(b_submit != null)
            {
                ColorBlock newColor = b_submit.colors;

                // turn the submit button green
                newColor.disabledColor = Color.green;
                newColor.normalColor = Color.green;
                newColor.pressedColor = Color.green;
                newColor.highlightedColor = Color.green;
                b_submit.colors = newColor;

                // show the share code on the button
                t_submit.text = t_shareCode.text;
                t_submit.fontSize = 28;
            }
        }
        else
        {
            t_shareCode.text = string.Empty;
            t_shareCode.gameObject.SetActive(false);
        }
    }

    void InsertSubmitFlagToFile()
    {
        string savePath = EditorVariables.GetPuzzleFilePath();      // path to the puzzle itself
        string saveFilename = savePath + "/" + filename;            // add filename for puzzle

        if(!File.Exists(saveFilename))
        {
            print("***** File does not exist: " + saveFilename);
            return;
        }

        int index = 0;

        // insert the '1' into the file to show the stage was Sent
        string data = File.ReadAllText(saveFilename);
        string stringToLookFor = "#submitted#\n";

        index = data.IndexOf(stringToLookFor);

        if(index > 0)
        {        

            // to insert string, have to create a StringBuilder
            // and manipulate that...
            StringBuilder sb = new StringBuilder(data);

            sb[index + stringToLookFor.Length] = Convert.ToChar("1");

            // convert string builder data to string
            // and write it to our file...
            data = sb.ToString();
            
            File.WriteAllText(saveFilename, data);
        }
    }

    void InsertShareFolderToFile()
    {
        string savePath = EditorVariables.GetPuzzleFilePath();      // path to the puzzle itself
        string saveFilename = savePath + "/" + filename;            // add filename for puzzle

        if(!File.Exists(saveFilename))
        {
            print("***** File does not exist: " + saveFilename);
            return;
        }

        int index = 0;

        // insert the share code into the file
        string data = File.ReadAllText(saveFilename);
        string stringToLookFor = "#folderID#\n";

        index = data.IndexOf(stringToLookFor);

        // to insert string, have to create a StringBuilder
        // and manipulate that...
        StringBuilder sb = new StringBuilder(data);
        
        if(index > 0)
        {        
            // the code replaces the line's old one (left by a submit that failed)
            int start = index + stringToLookFor.Length;
            int end = data.IndexOf("\n", start);
            sb.Remove(start, (end < 0 ? data.Length : end) - start);
            sb.Insert(start, shareFolderName);

            // convert string builder data to string
            // and write it to our file...
            data = sb.ToString();
        }
        else        // simply add this to the end of the file...
        {
            sb.AppendLine("#folderID#");
            sb.AppendLine(shareFolderName + "\n");

            // convert string builder data to string
            // and write it to our file...
            data = sb.ToString();
        }
            
        File.WriteAllText(saveFilename, data);
    }

    public void EnableDeleteButton(bool flag)
    {
        b_delete.gameObject.SetActive(flag);
        b_puzzleButton.interactable = !flag;

        if(gameObject_percentage != null)
        {
            gameObject_percentage.SetActive(!flag);
        }

        if(flag)
        {
            if(b_submit != null)
            {
                b_submit.gameObject.SetActive(false);
            }
        }
        else
        {
            if(b_submit != null)
            {
                b_submit.gameObject.SetActive(true);
            }
        }
    }

    public void DeletePuzzle()
    {
        // deletes the save file...
        editorSelectController.DeleteEditFile(filename);
        deleteObject = true;
        b_delete.gameObject.SetActive(false);
        
        // show the player the puzzle has been deleted
        t_buttonName.gameObject.SetActive(false);
        img_percentage.gameObject.SetActive(false);
    }

    void AnimateButtonDelete()
    {
        LayoutElement layout = GetComponent(typeof(LayoutElement)) as LayoutElement;

        layout.preferredHeight -= 15f;

        if(layout.preferredHeight <= 0f)
        {
            Kill();
        }
    }

    void Update()
    {
        if(deleteObject)
        {
            AnimateButtonDelete();
        }
    }

    void Kill()
    {
        editorSelectController.InitCompartments();  // restart with new information!
        Destroy(gameObject);
    }

	IEnumerator Handle_NetworkError()
	{
        yield return new WaitForSeconds(0.125f);
        
        GameObject canvas = GameObject.Find("Panel_EditorSelect");
        
        if(canvas == null)
        {
            print("***** COULD NOT FIND Panel_EditorSelect!");
            yield break;
        }

        GameObject db = (GameObject)Instantiate(Resources.Load("Dialog Box"));

        db.transform.SetParent(canvas.transform.parent, false);
        
        db.name = "Dialog Box - Network Error";

		string title = "Network Error";

		db.GetComponent<DialogBoxScript>().InitDialogBox(title, "There appears to be an error. Try again later.", "Bummer!", null);

        db.GetComponent<DialogBoxScript>().AddImageToButton(true, img_button_error);
		
		db.GetComponent<DialogBoxScript>().button_l.onClick.AddListener(() => {
			return;
		} );
	}

    /// <summary>
    /// 	Display the share dialog box so the player can choose to share the puzzle!
    /// </summary>
    IEnumerator Display_ShareDialogBox(float delay)
    {
        hasBeenSubmitted = true;
        b_share.gameObject.SetActive(hasBeenSubmitted);
        
        yield return new WaitForSeconds(delay);

        // if the puzzle has been submitted, this will display the 'share puzzle' box instead!
        string text = "Puzzle submitted with share code: " + t_shareCode.text + ". \n\nShare puzzle with others?";

        GameObject canvas = GameObject.Find("Panel_EditorSelect");

        if(canvas == null)
        {
            print("***** COULD NOT FIND Panel_EditorSelect!");
            yield break;
        }

        // setup the dialog box...
        GameObject db = (GameObject)Instantiate(Resources.Load("Dialog Box Share"));

        db.transform.SetParent(canvas.transform.parent, false);
        
        db.name = "Dialog Box - Share";

        string title = "Puzzle Submitted";

        db.GetComponent<DialogBoxScriptShare>().InitDialogBox(title, text, "Share!", "Later");

		Sprite shareImage = img_button_share_android;

        #if UNITY_IOS
        shareImage = img_button_share_ios;
        #endif

            db.GetComponent<DialogBoxScriptShare>().AddImageToButton(true, shareImage);
		
		db.GetComponent<DialogBoxScriptShare>().button_l.onClick.AddListener(() => {
			// animate an exit for it...
			StartCoroutine(db.GetComponent<DialogBoxScriptShare>().AnimateExit(true));

			// ask which method we will share to, e-mail or native sharing...
			ShareAskMethodToSharePuzzle();
		} );
		
		db.GetComponent<DialogBoxScriptShare>().button_r.onClick.AddListener(() => {
			// do nothing...
			return;
		} );
    }

    void ShareAskMethodToSharePuzzle()
    {
        // call a blank preview generate object...
        GameObject previewGenerate = (GameObject)Instantiate(Resources.Load("Panel - Preview Generator"));
        previewGenerate.name = "Puzzle Preview Generate";

        // now parent it to this panel (so it's scaled correctly and stuff)
        GameObject parent = GameObject.Find("Canvas");

        if(parent != null)
        {
            previewGenerate.transform.SetParent(parent.transform, false);
        }

        // set the name of the puzzle we want to generate...
        previewGenerate.GetComponent<PreviewGenerate>().SetPuzzleName(EditorVariables.folder, filename);

        // set client message for sharing app...
        string message = "Can you beat my puzzle? Get 'Clue Word' & enter the code " + t_shareCode.text + ".";

        EditorVariables.SetShareMessage(message);
    }

    void DisplayShareIcons()
    {
		// find the share dialog...
		GameObject gameObject_shareDialog = GameObject.Find("Dialog Box - Share");
		
		ShareChooseMethod scd;

        if(gameObject_shareDialog != null)
        {
            scd = gameObject_shareDialog.GetComponent<ShareChooseMethod>();
        }
        else
        {
            print("***** GameObject shareDialogBox not found!");
            return;
        }

        if(scd == null)
        {
            print("***** ShareChooseMethod not found!");
            return;
        }

        // create url/message to share to friends!
        string url = "Can you beat my puzzle? Get 'Clue Word' & enter the code " + t_shareCode.text + ".";
        scd.InitShareButtons(false, false);
        scd.SetMessage(url);
    }

    // ------ Public Methods
    public void ShareWithOthers()
    {
        // create url/message to share to friends!
        string url = "Can you beat my puzzle? Get 'Clue Word' & enter the code " + t_shareCode.text + ".\n\n#clueword #obverio";

        string msg = url;

        #if UNITY_ANDROID
        ShareApp_Android(msg);
        #endif
        #if UNITY_IOS
        ShareApp_iPhone(msg);
        #endif
    }

    // ------- ANDROID
    void ShareApp_Android(string message)
    {
        // android object stuffs
        AndroidJavaClass intentClass   	= new AndroidJavaClass ("android.content.Intent");
        AndroidJavaObject intentObj     = new AndroidJavaObject ("android.content.Intent");
        intentObj.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObj.Call<AndroidJavaObject>("setType", "text/plain");
        
        intentObj.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Clue Word");
        intentObj.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);
            
        // unity3d android object reference
        AndroidJavaClass unity          = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObj);
    }

    // ------- iPhone
    void ShareApp_iPhone(string message)
    {
        ShareGame_NativeCall.ShowUIActivityVC(message, false, false);
    }
}
