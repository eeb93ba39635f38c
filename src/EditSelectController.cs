/*
 * Builds the editor's puzzle-selection screen and keeps the small binary record used to name new
 * puzzle files. Awake loads or creates that record, which also creates the editor folder on first
 * run. Start then scans the folder for .txt puzzles and reads each one through ReadFile into a
 * PuzzleEditData. It creates one edit button per puzzle, placed in the completed or in-progress
 * compartment, and keeps per-compartment counts that drive the messages, the empty billboard and
 * the group count. Later calls to DeleteEditFile remove a file and update the lists and counters,
 * and EnableDeleteButtons toggles delete mode across all tagged buttons.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using UnityEngine.UI;

public class EditSelectController : MonoBehaviour
{
    public Text t_inProgress;
    public GameObject gameObject_InProgress;
    public GameObject gameObject_CompletedPuzzles;
    public GameObject gameObject_NoPuzzlesBillboard;
    public GameObject gameObject_b_PuzzleEditButton;
    public GroupButton_Users groupButtonUsers;
    public GameObject gameObject_addButton;
    public GameObject gameObject_deleteButton;
    public ScrollRect scrollRect;

    /// <summary>
    /// Holds one PuzzleEditData for every puzzle file found, completed or not; rebuilt from scratch
    /// by each InitFileList call.
    /// </summary>
    private ArrayList fileList;
    /// <summary>
    /// Only the file names, with .txt, of puzzles at exactly "100" percent, in the order their
    /// buttons were created; GetCompletedFilename indexes into this list.
    /// </summary>
    private List<string> fileList_completed;
    /// <summary>
    /// Both counters start at zero and are only incremented in InitPuzzleButtons, so running it a
    /// second time without a reset would double them; DeleteEditFile decrements them.
    /// </summary>
    private int count_Completed = 0;
    private int count_inProgress = 0;
    /// <summary>
    /// Current delete-mode state; EnableDeleteButtons compares against it so repeated calls with
    /// the same flag do nothing.
    /// </summary>
    private bool deleteButtonsEnabled = false;
    private bool shouldDisplayBillboard = false;

    /// <summary>
    /// Color of the add button before it is grayed out in delete mode; it is only meaningful after
    /// EnableDeleteButtons(true) has run.
    /// </summary>
    private Color savedColor;
    /// <summary>
    /// Persistent record whose uniqueID counter gives every new puzzle a distinct file name.
    /// </summary>
    private EditData editData;

    private void Awake()
    {
        if (t_inProgress == null) { print("***** t_inProgress NOT SET!"); }
        if (gameObject_CompletedPuzzles == null) { print("***** gameObject_CompletedPuzzles NOT SET!"); }
        if (gameObject_NoPuzzlesBillboard == null) { print("***** gameObject_NoPuzzlesBillboard NOT SET!"); }
        if (gameObject_InProgress == null) { print("***** gameObject_InProgress NOT SET!"); }
        if (gameObject_b_PuzzleEditButton == null) { print("***** gameObject_b_PuzzleEditButton NOT SET!"); }
        if (groupButtonUsers == null) { print("***** groupButtonUsers NOT SET!"); }
        if (gameObject_deleteButton == null) { print("***** gameObject_deleteButton NOT SET!"); }
        if (gameObject_addButton == null) { print("***** gameObject_addButton NOT SET!"); }

        // fix issue with deserializer
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

        // Loading in Awake guarantees that editData exists, and on first run that the editor
        // folder exists, before Start scans the folder and before any new-puzzle name is
        // requested.
        LoadEditorData();
    }

    private void Start()
    {
        InitEditorSelect();
    }

    private void InitEditorSelect()
    {
        // The file list must be filled first because InitPuzzleButtons iterates over it.
        InitFileList();
        InitPuzzleButtons();
    }

    private void InitFileList() // part 1
    {
        fileList = new ArrayList();

        string folder = Application.persistentDataPath + EditorVariables.folder;
        DirectoryInfo dir = new DirectoryInfo(folder);
        FileInfo[] info = dir.GetFiles();

        foreach (FileInfo f in info)
        {
            // Contains matches any extension that includes "txt", not only ".txt"; the save-data
            // file ends in ".dat", so it is skipped.
            if (f.Extension.Contains("txt"))
            {
                string fileName = f.Name; // with .txt
                string fileName_NoTxt = fileName.Replace(".txt", string.Empty);
                // Skips a file whose whole name is ".txt". The name passed on still carries the
                // extension, and that full name is what buttons and DeleteEditFile match against.
                if (fileName_NoTxt != string.Empty)
                {
                    AddToFileList(fileName);
                }
            }
        }
    }

    private void AddToFileList(string puzzleName) // part 2
    {
        // ReadFile parses the puzzle file, and its getters are then copied into a fresh
        // PuzzleEditData, so later edits to the file are not reflected until the list is rebuilt.
        ReadFile readFileScript = new ReadFile();
        readFileScript.LoadPuzzle_Editor(puzzleName);
        PuzzleEditData data = new PuzzleEditData(); // create new data to put into list
        data.fileName = puzzleName;

        data.id = readFileScript.GetID();
        data.author = readFileScript.GetAuthor();
        data.percentComplete = readFileScript.GetPercentage();
        data.isSubmitted = readFileScript.GetIsSubmitted();
        data.shareCode = readFileScript.GetShareCode();
        fileList.Add(data);
    }

    private void InitPuzzleButtons() // part 3
    {
        fileList_completed = new List<string>();

        for(int i = 0; i < fileList.Count; i++)
        {
            PuzzleEditData data = (PuzzleEditData)fileList[i];
            GameObject parentCompartment = gameObject_InProgress;
            // The percentage is compared as a string, so only the exact text "100" moves a puzzle
            // to the completed compartment; anything else, including an empty value, counts as in
            // progress.
            if(data.percentComplete == "100")
            {
                count_Completed++;
                parentCompartment = gameObject_CompletedPuzzles;
                fileList_completed.Add(data.fileName);
            }
            else
            {
                count_inProgress++;
            }

            GameObject tempButton = Instantiate(gameObject_b_PuzzleEditButton);
            // Passing false for worldPositionStays makes the new button take the compartment's
            // layout, instead of keeping the prefab's world position.
            tempButton.transform.SetParent(parentCompartment.transform, false);

            ButtonPuzzleEdit button_puzzleEditScript = tempButton.GetComponent<ButtonPuzzleEdit>();
            button_puzzleEditScript.InitPuzzleEditButton(data.fileName, data.id, data.percentComplete, data.isSubmitted, data.shareCode);
        }

        InitCompartments();
        // The group control receives only the completed count, because only completed puzzles are
        // listed through GetCompletedFilename.
        groupButtonUsers.SetGroupCount(count_Completed);
    }

    public void InitCompartments()
    {
        // The completed compartment is hidden when it has no puzzles; nothing in this class shows
        // it again.
        if (count_Completed == 0)
        {
            gameObject_CompletedPuzzles.SetActive(false);
        }

        string messageToDisplay = "Select a stage to edit.";
        if (count_inProgress == 0)
        {
            messageToDisplay = "There are currently no stages in-progress. Select '+' to begin editting a new puzzle.";
        }
        t_inProgress.text = messageToDisplay;

        if(count_Completed == 0 && count_inProgress == 0)
        {
            gameObject_NoPuzzlesBillboard.SetActive(true);
            // Remembered so OnEnable can show the billboard again after the object has been
            // disabled and re-enabled.
            shouldDisplayBillboard = true;
        }

        // With no files, delete mode is forced off and the delete button is hidden, because there
        // is nothing to delete.
        if(fileList.Count <= 0)
        {
            EnableDeleteButtons(false);
            gameObject_deleteButton.SetActive(false);
        }
    }

    public string GetUniqueNameForNewPuzzle()
    {
        // The counter is incremented and saved before the name is returned, so a restart never
        // hands out the same name twice; for example, uniqueID 3 becomes 4 and yields "Edit file
        // 4.txt".
        editData.uniqueID++;
        string fileName = "Edit file " + editData.uniqueID + ".txt";
        Save();
        return fileName;
    }

    public int GetNumberOfCompletedPuzzles() { return count_Completed; }

    public List<string> GetCompletedPuzzlesNames() { return fileList_completed; }

    public string GetCompletedFilename(int index)
    {
        // An out-of-range index returns the literal "error" rather than throwing, so callers must
        // check for that value.
        if(index < 0 || index >= fileList_completed.Count)
        {
            print("***** Attempting to get a file that is not in the list!");
            return "error";
        }

        string filename = fileList_completed[index];
        return filename;
    }

    public void EnableDeleteButtons(bool flag)
    {
        // This early return also protects savedColor: a second true call would otherwise save the
        // gray color over the original one.
        if (deleteButtonsEnabled == flag)
        {
            return;
        }
        deleteButtonsEnabled = flag;

        // Only objects tagged "editPuzzleButtons" are switched. If one of them lacks
        // ButtonPuzzleEdit, the loop stops after the state flag has already changed, and the add
        // button is left as it was.
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("editPuzzleButtons");
        print(gameObjects.Length + " found!!");

        for (int i = 0; i < gameObjects.Length; i++)
        {
            ButtonPuzzleEdit buttonScript = gameObjects[i].GetComponent<ButtonPuzzleEdit>();
            if (buttonScript == null)
            {
                print("***** buttonScript NOT OBTAINED!!");
                return;
            }

            buttonScript.EnableDeleteButton(flag);
        }

        Button select_AddButton_script = gameObject_addButton.GetComponent<Button>();
        if (select_AddButton_script == null)
        {
            print("***** buttonScript NOT OBTAINED!!");
            return;
        }
        // In delete mode the add button is grayed out and disabled; leaving delete mode restores
        // its saved color.
        if (flag)
        {
            savedColor = select_AddButton_script.image.color;
            select_AddButton_script.image.color = Color.gray;
            select_AddButton_script.interactable = false;
        }
        else
        {
            select_AddButton_script.image.color = savedColor;
            select_AddButton_script.interactable = true;
        }
    }

    public void ResetDeleteButton()
    {
        EditNewButton deleteButton_script = gameObject_deleteButton.GetComponent<EditNewButton>();
        if (deleteButton_script == null)
        {
            print("***** delButton NOT OBTAINED!!");
            return;
        }
        deleteButton_script.ResetDeleteButton();
    }

    public void SaveScreenYPosition()
    {
        // Stores the list's scroll position in the persistent StageInfo object so the screen can
        // return to the same place; 1 is the top of the scroll range and 0 the bottom.
        GameObject go_stageInfo = GameObject.Find(("LoadStageInfo"));
        StageInfo stageInfoScript = go_stageInfo.GetComponent<StageInfo>();
        stageInfoScript.setEditorSelectScreenScrollYPosition(scrollRect.verticalNormalizedPosition);
    }

    /*
     *  SERIALIZATION
     */
    public void LoadEditorData()
    {
        string folder = Application.persistentDataPath + EditorVariables.folder;
        string saveFile = folder + EditorVariables.saveDataFileName;
        // A missing save file is not an error: a fresh record with uniqueID 0 is created and
        // written instead.
        if (File.Exists(saveFile))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(saveFile, FileMode.Open);
            // BinaryFormatter needs the EditData type to deserialize with the same shape it was
            // saved with.
            editData = (EditData)bf.Deserialize(file);
            file.Close();
        }
        else
        {
            CreateNewEditDataFile();
        }
    }
    public void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // EditorVariables.folder and saveDataFileName both begin with "/", so plain concatenation
        // gives a path under persistentDataPath.
        string saveFile = Application.persistentDataPath + EditorVariables.folder + EditorVariables.saveDataFileName;
        print(saveFile);
        FileStream file = File.Create(saveFile);
        bf.Serialize(file, editData);
        file.Close();
    }

    public void CreateNewEditDataFile()
    {
        string folder = Application.persistentDataPath + EditorVariables.folder;
        if (!Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);

        }
        string saveFile = folder + EditorVariables.saveDataFileName;

        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(saveFile);
        // The fresh record is built before it is serialized, so the new file holds uniqueID 0 and
        // editData is ready for use.
        NewEditData();
        bf.Serialize(file, editData);
        file.Close();
    }

    private void NewEditData()
    {
        editData = new EditData();
        editData.uniqueID = 0;
    }

    /*
     * Deletes a specific file in the editor folder.
     */
    public void DeleteEditFile(string fileToDelete)
    {
        string folder = Application.persistentDataPath + EditorVariables.folder;
        if (Directory.Exists(folder))
        {
            // fileToDelete must include the .txt extension, because the same string is compared
            // with the fileName stored in each PuzzleEditData.
            string fullFolderToFile = folder + "/" + fileToDelete;
            if (File.Exists(fullFolderToFile))
            {
                File.Delete(fullFolderToFile);
                print("***** Deleted file: " + fileToDelete);

                // delete from the list
                for (int i = 0; i < fileList.Count; i++)
                {
                    PuzzleEditData data = (PuzzleEditData)fileList[i];
                    string compareFile = data.fileName;
                    if (compareFile == fileToDelete)
                    {
                        // Stops at the first match, so only one list entry is removed even if
                        // names repeat.
                        fileList.RemoveAt(i);
                        print("***** Removed from list: " + compareFile);
                        break;
                    }
                }

                // delete from the completed list
                bool isCompleted = false;
                for (int i = 0; i < fileList_completed.Count; i++)
                {
                    string tmpCompleted = fileList_completed[i];
                    if (tmpCompleted == fileToDelete)
                    {
                        print("***** Removed from completed list: " + tmpCompleted);
                        fileList_completed.RemoveAt(i);
                        isCompleted = true;
                        break;
                    }
                }
                // A file that is not in the completed list is counted as in progress. Only the
                // completed count is pushed to the group control; compartment messages and the
                // billboard are not refreshed here.
                if (isCompleted)
                {
                    count_Completed--;
                    groupButtonUsers.SetGroupCount(count_Completed);
                }
                else
                {
                    count_inProgress--;
                }
            }
            else
            {
                print("***** COULD NOT FIND FILE: " + fullFolderToFile);
            }
        }
        else
        {
            print("***** COULD NOT FIND DIRECTORY: " + folder);
        }
    }

    private void OnEnable()
    {
        // The billboard is shown only while this screen is enabled, and only when the initial scan
        // found no puzzles.
        if(shouldDisplayBillboard)
        {
            gameObject_NoPuzzlesBillboard.SetActive(true);
        }
    }

    private void OnDisable()
    {
        gameObject_NoPuzzlesBillboard.SetActive(false);
    }
}
